using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// Driving a Windows Forms dialog shown non-modally on the test's thread: its designer fields
    /// and handlers are private, so they are reached by name; waits pump the thread's messages,
    /// so results that the dialog hands to its own thread with Invoke arrive.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>The host's settings for line 1 with three scales, both with screws.</summary>
        public static SystemSetting Setting()
        {
            return new SystemSetting
            {
                MachineID = "1",
                ScaleType = "PPL",
                BlankingWay = "YY",
                OperatorID = "operator",
                isAutoCheckScale = true,
                AutoCheckScaleTolerance = 0.2m,
                PowderScaleCalibrationWeight = 20m,
                LiquidScaleCalibrationWeight = 10m
            };
        }

        public static bool Pump(Func<bool> condition)
        {
            return Line.WaitFor(() =>
            {
                Application.DoEvents();
                return condition();
            });
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>Clicks the dialog's save menu item (its Click handler).</summary>
        public static void Save(Form dialog)
        {
            Call(dialog, "tsmiSave_Click", dialog, EventArgs.Empty);
        }

        /// <summary>Whether the grid row of the PLC item with this handle shows a tick.</summary>
        public static bool Ticked(DataGridView grid, int clientHandle)
        {
            object value = Cell(grid, clientHandle, "Value").Value;
            return value != null && bool.Parse(value.ToString());
        }

        /// <summary>Ticks or unticks the row as the operator does.</summary>
        public static void Tick(DataGridView grid, int clientHandle, bool value)
        {
            Cell(grid, clientHandle, "Value").Value = value;
        }

        private static DataGridViewCell Cell(DataGridView grid, int clientHandle, string property)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => Equals(Bound(r, "ClientHandle").Value, clientHandle));
            return Bound(row, property);
        }

        private static DataGridViewCell Bound(DataGridViewRow row, string property)
        {
            return row.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.DataPropertyName == property);
        }
    }
}
