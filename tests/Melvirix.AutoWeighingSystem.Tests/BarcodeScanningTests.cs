using AutoScale.Model;
using DriverServiceEx;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using SubVanEx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The barcode check at bucket loading (J17, fool-proofing): a barcode gun behind a
    /// serial-to-Ethernet module, played by a TcpListener on 127.0.0.1, and the bucket locks of the
    /// simulated PLC. The test does the machine control's part (CustomTemplateEx, a WPF control that
    /// can't run here): it creates and wires the checker as InitBarcodeScan does, writes the results
    /// to the lock and indicator points as WirteBarcodeCodeScanning does, and sets a tank's
    /// BucketLock as the control does when the PLC opens that lock. The alarm pop-up (ShowALARM,
    /// with FoolProofingOpen) is WPF and stays off.
    /// </summary>
    public class BarcodeScanningTests
    {
        [Fact]
        public void AGoodBarcodeOpensItsBucketAndLoadingItIsRecorded()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            AddMaterial(id, 1, 5);
            using (Loading loading = new Loading())
            {
                loading.Module.Scan("BC-" + id);
                Assert.True(Line.WaitFor(() => Server.PLCRead("BSMaterialBucketsLock", 105) == 1));

                loading.Tanks.TankNotify_N1_05.BucketLock = true;
                loading.Module.Scan("BC-" + id);
                Assert.True(Line.WaitFor(() => Server.PLCRead("BSBucketError", 1) == 5));
                Assert.Single(DataFile.Rows("BucketBarcode", r => (string)r["Barcode"] == "BC-" + id && (int)r["BucketNo"] == 5));
            }
        }

        [Fact]
        public void ABucketUnlockedButNotOpenedIsLockedAgainAfterTheCountdown()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            AddMaterial(id, 1, 9);
            using (Loading loading = new Loading())
            {
                loading.Module.Scan("BC-" + id);
                Assert.True(Line.WaitFor(() => Server.PLCRead("BSMaterialBucketsLock", 109) == 1));
                Assert.True(Line.WaitFor(() => Server.PLCRead("BSMaterialBucketsLock", 109) == 0));
            }
        }

        [Fact]
        public void ABarcodeOfAnotherMaterialIsRefusedAtTheOpenBucket()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            AddMaterial(id, 3, 2);
            using (Loading loading = new Loading())
            {
                loading.Tanks.TankNotify_N1_07.BucketLock = true;
                loading.Module.Scan("BC-" + id);
                Assert.True(Line.WaitFor(() => Server.PLCRead("BSBucketError", 1) == 95 && Server.PLCRead("BSBucketError", 3) == 95));
                Assert.Empty(DataFile.Rows("BucketBarcode", r => (string)r["Barcode"] == "BC-" + id));
            }
        }

        [Fact]
        public void AfterTheModuleDropsTheConnectionScansAreCheckedAgain()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            AddMaterial(id, 3, 4);
            using (Loading loading = new Loading())
            {
                loading.Module.Drop();
                loading.Tanks.TankNotify_N3_04.BucketLock = true;
                loading.Module.Scan("BC-" + id);
                Assert.True(Line.WaitFor(() => DataFile.Rows("BucketBarcode", r => (string)r["Barcode"] == "BC-" + id).Length == 1));
            }
        }

        /// <summary>A barcode of a material of its own, held in one tank.</summary>
        private static void AddMaterial(string id, int channelType, int bucketNo)
        {
            DataFile.Add("MaterialBarcode", new { Barcode = "BC-" + id, MaterialNo = "BM-" + id });
            DataFile.Add("MachineChannel", new { MachineID = "1", ChannelType = channelType, PLCBucketNo = bucketNo, MaterialNo = "BM-" + id, IsEnabled = true });
        }

        /// <summary>The checker as the control makes it, the module it reads and the control's writes.</summary>
        private sealed class Loading : IDisposable
        {
            public readonly BarcodeModule Module = new BarcodeModule();
            public readonly TanksNotify Tanks = new TanksNotify();
            private readonly ISubGroup error = SubsystemSetting.ISubServer.CreateGroup(Line.Channel, "BSBucketError");
            private readonly ISubGroup locks = SubsystemSetting.ISubServer.CreateGroup(Line.Channel, "BSMaterialBucketsLock");

            public Loading()
            {
                SystemSetting setting = new SystemSetting { FoolProofing = true, RS232ToNetIP = Module.Address, BucketLockCloseTime = 1, OperatorID = "op1" };
                BarcodeScanning scanning = new BarcodeScanning(Tanks, setting);
                scanning.AddBarcodeComplete += (channelType, bucketNo, obj) =>
                    Write(error, item => item.Type == channelType.ToString() ? bucketNo : item.Value);
                scanning.ScanBarcodeErrorComplete += (errorNo, obj) => Write(error, item => errorNo);
                scanning.ScanBarcodeOKComplete += (buckets, obj) =>
                    Write(locks, item => buckets.Any(b => item.ClientHandle.ToString() == string.Format("{0}{1:00}", b.ChannelType, b.BucketNo)) ? 1 : 0);
                // Once the unlock is written, the countdown; at its end the locks of the tanks not
                // opened are closed again (a write with handle TransactionID + 1).
                locks.AsyncWriteComplete += (items, handle) =>
                {
                    if ((int)handle == locks.DeviceGroup.TransactionID)
                        scanning.ScanBarcodeOKTimerCountdown();
                };
                scanning.ScanBarcodeOKTimerEnd += obj => Write(locks, item => 0, 1);
                Module.Accept();
            }

            private static void Write(ISubGroup group, Func<Item, object> value, int handle = 0)
            {
                group.DeviceGroup.ListItems.ForEach(item => item.Value = value(item));
                group.AsyncWrite(group.DeviceGroup.ListItems.ToArray(), group.DeviceGroup.TransactionID + handle);
            }

            public void Dispose()
            {
                Module.Dispose();
            }
        }

        /// <summary>
        /// The serial-to-Ethernet module with the barcode gun: it takes the program's connection and
        /// forwards each scanned barcode as text ending in CR.
        /// </summary>
        private sealed class BarcodeModule : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private TcpClient connection;

            public BarcodeModule()
            {
                listener.Start();
            }

            public string Address => "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

            public void Accept()
            {
                Assert.True(Line.WaitFor(() => listener.Pending()), "the program did not connect to the module");
                connection = listener.AcceptTcpClient();
            }

            /// <summary>The connection is lost; the module waits for the program to connect again.</summary>
            public void Drop()
            {
                connection.Close();
                Accept();
            }

            public void Scan(string barcode)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(barcode + "\r");
                connection.GetStream().Write(bytes, 0, bytes.Length);
            }

            public void Dispose()
            {
                connection?.Close();
                listener.Stop();
            }
        }
    }
}
