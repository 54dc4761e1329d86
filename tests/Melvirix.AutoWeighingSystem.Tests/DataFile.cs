using AutoScale.BLL.AWS;
using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The data file beside the test dll (AutoScaleData.xml), the data layer's database. Rows are
    /// added and read through the data layer's own file access, under its lock, so that a test's
    /// rows do not race the records other tests write at the same time.
    /// </summary>
    internal static class DataFile
    {
        private static readonly Type data = typeof(B_WorkOrder).Assembly.GetType("AutoScale.BLL.AutoScaleData", true);

        /// <summary>Adds a row; the properties of values fill the columns of the same names.</summary>
        public static void Add(string table, object values)
        {
            Action<DataSet> change = ds => data.GetMethod("AddRow").Invoke(null, new object[] { ds.Tables[table], values });
            data.GetMethod("Write", new[] { typeof(Action<DataSet>) }).Invoke(null, new object[] { change });
        }

        /// <summary>The rows of a table that match.</summary>
        public static DataRow[] Rows(string table, Func<DataRow, bool> match)
        {
            Func<DataSet, DataRow[]> query = ds => ds.Tables[table].Rows.Cast<DataRow>().Where(match).ToArray();
            MethodInfo read = data.GetMethod("Read").MakeGenericMethod(typeof(DataRow[]));
            return (DataRow[])read.Invoke(null, new object[] { query });
        }
    }
}
