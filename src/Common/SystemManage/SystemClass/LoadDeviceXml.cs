/*
 * Loads device settings and word-code text into public static lists once, when the class is first
 * used, through its static constructor. Three XML files beside the executable are each parsed into
 * a nested object tree: services hold channels or lines, which hold groups, which hold items or
 * devices. Word-code rows from the business layer are regrouped by code. Each loader catches its
 * own exceptions and writes them to the error log. A failed step leaves its list empty or partly
 * filled, while the other loaders still run.
 */
using AutoScale.BLL;
using AutoScale.Model.XML;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using PCManualScale.Common.DeviceService;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
namespace Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass
{
    public class LoadDeviceXml
    {
        /// <summary>
        /// Flat word list as returned by the word bank. InitDeviceWordCode replaces it, so this
        /// empty initial list is kept only if GetWordCodeDetail throws.
        /// </summary>
        public static List<WordCodeModel> ListWordCodeModels=new List<WordCodeModel>();
        /// <summary>
        /// Built from the group rows. Each entry pairs a group's control name with the language
        /// fields of every matching flat entry.
        /// </summary>
        public static List<WordCodeGroupModel> listWordCodeGroupModels = new List<WordCodeGroupModel>();
        /// <summary>
        /// 1 Van服务器采集超级链接配置
        /// </summary>
        public static List<Device<Channel<Group<Item>>>> listVanDeviceServicesEx = new List<Device<Channel<Group<Item>>>>();
        /// <summary>
        /// 2 IO等组合配置
        /// <remarks>IO等数据采集集合</remarks>
        /// </summary>
        public static List<PCManualScale.Common.DeviceService.DeviceService> listDeviceServices_IO = new List<PCManualScale.Common.DeviceService.DeviceService>();
        /// <summary>
        /// 3 Redis等服务器采集超级链接配置
        /// </summary>
        public static List<DeviceService> RedisdeviceServices = new List<DeviceService>();
        /// <summary>
        /// Each loader has its own try/catch, so a missing or malformed file does not stop the
        /// loaders that follow.
        /// </summary>
        static LoadDeviceXml()
        {
            InitDeviceSetting();
            InitDeviceWordCode();
            InitDeviceSettingIO();
            InitRedisSettingIO();
        }
        /// <summary>
        /// Reads VanDeviceSettings.xml into a four-level tree. Each VanService element becomes a
        /// Device, its children become Channels, their children Groups, and theirs Items. Every
        /// attribute is optional here, and a missing one leaves the property at its default. An
        /// attribute that is present but does not parse as int or bool throws, which ends the whole
        /// load.
        /// </summary>
        private static void InitDeviceSetting()
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Comments must be dropped at read time. The loops below index Attributes on every
                // child node, and a comment node has no attributes collection.
                settings.IgnoreComments = true;
                // If the file is absent, Create throws and the catch logs it, leaving
                // listVanDeviceServicesEx empty.
                XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "\\VanDeviceSettings.xml",settings);
                xml.Load(reader);
                XmlElement XE = xml.DocumentElement;
                // GetElementsByTagName searches all descendants, not only direct children, so
                // VanService elements at any depth are collected.
                XmlNodeList xnl1 = XE.GetElementsByTagName("VanService");
                // This only drops the local reference; the node list still points into the loaded
                // document.
                xml = null;
                Device<Channel<Group<Item>>> vanDeviceService=null;
            
                foreach (XmlNode item in xnl1)
                {
                    vanDeviceService = new Device<Channel<Group<Item>>>();
                    vanDeviceService.ListItems = new List<Channel<Group<Item>>>();
                    if (item.Attributes["ServerIP"] != null) vanDeviceService.RemoteIP = item.Attributes["ServerIP"].Value;
                    if (item.Attributes["ServerPort"] != null) vanDeviceService.RemotePort = int.Parse(item.Attributes["ServerPort"].Value);
                    if (item.Attributes["Name"] != null)
                    {
                        vanDeviceService.Name = item.Attributes["Name"].Value;
                    }
                    // The service is listed before its channels are parsed. An exception in a
                    // deeper element therefore leaves it in the list holding only the channels
                    // read so far.
                    listVanDeviceServicesEx.Add(vanDeviceService);
                    XmlNodeList xnl2 = ((XmlElement)item).ChildNodes;
                    Channel<Group<Item>> child1=null;
                    foreach (XmlNode item1 in xnl2)
                    {
                        child1 = new Channel<Group<Item>>();
                        child1.ListItems = new List<Group<Item>>();
                        if (item1.Attributes["LineNo"] != null) child1.LineNo = item1.Attributes["LineNo"].Value;
                        if (item1.Attributes["Name"] != null) child1.Name = item1.Attributes["Name"].Value;
                        vanDeviceService.ListItems.Add(child1);
                        XmlNodeList xnl3 = ((XmlElement)item1).ChildNodes;
                        Group<Item> child2 = null;
                        foreach (XmlNode item2 in xnl3)
                        {
                            child2 = new Group<Item>();
                            child2.ListItems = new List<Item>();
                            if (item2.Attributes["UpdateRate"] != null) child2.UpdateRate = int.Parse(item2.Attributes["UpdateRate"].Value);
                            if (item2.Attributes["DataChange"] != null) child2.DataChange = bool.Parse(item2.Attributes["DataChange"].Value);
                            if (item2.Attributes["Write"] != null) child2.Write = bool.Parse(item2.Attributes["Write"].Value);
                            if (item2.Attributes["Read"] != null) child2.Read = bool.Parse(item2.Attributes["Read"].Value);
                            if (item2.Attributes["TransactionID"] != null) child2.TransactionID = int.Parse(item2.Attributes["TransactionID"].Value);
                            if (item2.Attributes["Name"] != null) child2.Name = item2.Attributes["Name"].Value;
                            child1.ListItems.Add(child2);
                            XmlNodeList xnl4 = ((XmlElement)item2).ChildNodes;
                            Item child3 = null;
                            foreach (XmlNode item3 in xnl4)
                            {
                                child3 = new Item();
                                // The item path is qualified with its channel's name. For example,
                                // channel "Line1" with Path "Weight" gives "Line1.Weight".
                                if (item3.Attributes["Path"] != null) child3.Path = child1.Name + "." + item3.Attributes["Path"].Value;
                                if (item3.Attributes["ClientHandle"] != null) child3.ClientHandle = int.Parse(item3.Attributes["ClientHandle"].Value);
                                if (item3.Attributes["ServerHandle"] != null) child3.ServerHandle = int.Parse(item3.Attributes["ServerHandle"].Value);
                                if (item3.Attributes["DecimalDigit"] != null) child3.DecimalDigit = int.Parse(item3.Attributes["DecimalDigit"].Value);
                                if (item3.Attributes["Byte"] != null) child3.Byte = int.Parse(item3.Attributes["Byte"].Value);
                                if (item3.Attributes["Name"] != null) child3.Name = item3.Attributes["Name"].Value;
                                if (item3.Attributes["Type"] != null) child3.Type = item3.Attributes["Type"].Value;
                                child2.ListItems.Add(child3);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so callers get no exception and may see a partial tree.
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Reads DeviceSettings.xml into DeviceService, Group and Device objects. Several
        /// attributes are required and a missing one throws: IP, Port, StationNo and Name on the
        /// service, Name and Sort on the group, and IO_Address, Length, Title and Step on the
        /// device. Only DecimalDigit, DataType, Byte and ClientHandle are optional.
        /// </summary>
        private static void InitDeviceSettingIO()
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "\\DeviceSettings.xml",settings);
                xml.Load(reader);
                XmlElement XE = xml.DocumentElement;

                XmlNodeList xnl1 = XE.GetElementsByTagName("DeviceService");
                xml = null;
                PCManualScale.Common.DeviceService.DeviceService deviceService;
                foreach (XmlNode item in xnl1)
                {
                    deviceService = new PCManualScale.Common.DeviceService.DeviceService();
                    deviceService.listGroups = new List<PCManualScale.Common.DeviceService.Group>();
                    deviceService.IP = item.Attributes["IP"].Value;
                    deviceService.Port = int.Parse(item.Attributes["Port"].Value);
                    deviceService.StationNo = item.Attributes["StationNo"].Value;
                    deviceService.Name = item.Attributes["Name"].Value;
                    XmlNodeList xnl2 = ((XmlElement)item).ChildNodes;
                    PCManualScale.Common.DeviceService.Group group;
                    foreach (XmlNode item1 in xnl2)
                    {
                        group = new PCManualScale.Common.DeviceService.Group();
                        group.listDevices = new List<PCManualScale.Common.DeviceService.Device>();
                        group.Name = item1.Attributes["Name"].Value;
                        group.Sort = item1.Attributes["Sort"].Value;
                        XmlNodeList xnl3 = ((XmlElement)item1).ChildNodes;
                        PCManualScale.Common.DeviceService.Device device;
                        foreach (XmlNode item2 in xnl3)
                        {
                            device = new PCManualScale.Common.DeviceService.Device();
                            device.IO_Address = item2.Attributes["IO_Address"].Value;
                            device.Length =int.Parse(item2.Attributes["Length"].Value);
                            device.Title = item2.Attributes["Title"].Value;
                            device.Step = int.Parse(item2.Attributes["Step"].Value);
                            if (item2.Attributes["DecimalDigit"] != null) device.DecimalDigit = int.Parse(item2.Attributes["DecimalDigit"].Value);
                            if (item2.Attributes["DataType"] != null) device.DataType = int.Parse(item2.Attributes["DataType"].Value);
                            if (item2.Attributes["Byte"] != null) device.Byte = int.Parse(item2.Attributes["Byte"].Value);
                            if (item2.Attributes["ClientHandle"] != null) device.ClientHandle = int.Parse(item2.Attributes["ClientHandle"].Value);
                            group.listDevices.Add(device);
                        }
                        // A group is added only after all its devices parse.
                        deviceService.listGroups.Add(group);
                    }
                    // The service is added only after all its groups are built. A service that
                    // fails midway is absent, while services completed earlier stay.
                    listDeviceServices_IO.Add(deviceService);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Reads RedisSetting.xml into a four-level tree: DeviceService, then Line, then Group,
        /// then Device. Every attribute read here is required, so any missing or non-numeric value
        /// stops the load and the error is logged.
        /// </summary>
        private static void InitRedisSettingIO()
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                XmlReader reader = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "\\RedisSetting.xml", settings);
                xml.Load(reader);
                XmlElement XE = xml.DocumentElement;

                XmlNodeList xnl1 = XE.GetElementsByTagName("DeviceService");
                xml = null;
                DeviceService deviceService;
                foreach (XmlNode item in xnl1)
                {
                    deviceService = new DeviceService();
                    deviceService.Lines = new List<Line>();
                    deviceService.IP = item.Attributes["IP"].Value;
                    // XML attribute names are case-sensitive, so this file must spell port, pwd
                    // and uid in lowercase, unlike Port in DeviceSettings.xml.
                    deviceService.port = int.Parse(item.Attributes["port"].Value);
                    deviceService.pwd = item.Attributes["pwd"].Value;
                    deviceService.uid = item.Attributes["uid"].Value;
                    deviceService.Name = item.Attributes["Name"].Value;
                    XmlNodeList xnl2 = ((XmlElement)item).ChildNodes;
                    Line line;
                    foreach (XmlNode item1 in xnl2)
                    {
                        line = new Line();
                        line.Groups = new List<Group>();
                        line.Name = item1.Attributes["Name"].Value;
                        line.NO = int.Parse(item1.Attributes["NO"].Value);
                        // NO and LineNO are two separate integer attributes, both required.
                        line.LineNO = int.Parse(item1.Attributes["LineNO"].Value);
                        line.Scale = item1.Attributes["Scale"].Value;
                        XmlNodeList xnl3 = ((XmlElement)item1).ChildNodes;
                        Group group;
                        foreach (XmlNode item2 in xnl3)
                        {
                            group = new Group();
                            group.Devices = new List<Device>();
                            group.Name = item2.Attributes["Name"].Value;
                            XmlNodeList xnl4 = ((XmlElement)item2).ChildNodes;
                            Device device;
                            foreach (XmlNode item3 in xnl4)
                            {
                                device = new Device();
                                device.Key = item3.Attributes["Key"].Value;
                                device.ClientHandle = int.Parse(item3.Attributes["ClientHandle"].Value);
                                device.Title = item3.Attributes["Title"].Value;

                                group.Devices.Add(device);
                            }
                            line.Groups.Add(group);
                        }
                        deviceService.Lines.Add(line);
                    }
                    // Like the IO loader, a service is listed only once all its lines are
                    // complete.
                    RedisdeviceServices.Add(deviceService);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Rebuilds the groups by matching codes. For each group row, a new group with the same
        /// GroupName is made. For each code in that group, every flat entry with an equal Code adds
        /// one combined model: ControlName comes from the group row, and LanguageCode and
        /// LanguageText come from the flat entry. A code that appears in three languages in the
        /// flat list gives three entries, and a code with no match gives none.
        /// </summary>
        private static void InitDeviceWordCode()
        {
            try
            {
                B_WordBank bWordBank = new B_WordBank();
                // This must run before the loop, which compares against the replaced list.
                ListWordCodeModels = bWordBank.GetWordCodeDetail();
                List<WordCodeGroupModel> ListModels = bWordBank.GetWordCodeGroupDetail();
                WordCodeGroupModel tempmodel;
                WordCodeModel wordCodeModel;
                foreach (var item in ListModels)
                {
                    tempmodel = new WordCodeGroupModel();
                    tempmodel.ListWordCodeModels = new List<WordCodeModel>();
                    tempmodel.GroupName = item.GroupName;
                    foreach (var item1 in item.ListWordCodeModels)
                    {
                        foreach (var item2 in ListWordCodeModels)
                        {
                            // A model is created for every comparison, but only matched ones are
                            // kept.
                            wordCodeModel = new WordCodeModel();
                            if (item1.Code == item2.Code)
                            {
                                wordCodeModel.Code = item1.Code;
                                wordCodeModel.ControlName = item1.ControlName;
                                wordCodeModel.LanguageCode = item2.LanguageCode;
                                wordCodeModel.LanguageText = item2.LanguageText;
                                tempmodel.ListWordCodeModels.Add(wordCodeModel);
                            }

                        }
                    }
                    // Groups are added even when no code matched, so a group's word list can be
                    // empty.
                    listWordCodeGroupModels.Add(tempmodel);
                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex);
            }

        }
    }
}
