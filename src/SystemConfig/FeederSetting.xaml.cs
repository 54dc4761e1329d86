/*
 * Code-behind for a feeder panel that exposes four numbered feeder slots, suffixed _1 to _4, as
 * WPF dependency properties so markup and parent views can bind to them. Each slot has a client
 * handle, a setting flag, a bucket number, a bucket visibility, a material number and a suctioning
 * flag. The whole panel adds fill run, fill client handle, fill number and suction state
 * properties. The control itself holds no logic for these values: the CLR wrappers only read and
 * write the property store. Two private click handlers forward a client handle and a number to
 * outside listeners through the ccSTClick and ccSFClick events.
 */
using Common;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using System.Windows;
using System.Windows.Controls;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// FeederSetting.xaml 的交互逻辑
    /// </summary>
    public partial class FeederSetting : UserControl
    {
        /// <summary>
        /// Both events share this signature. The second argument carries a bucket number for
        /// ccSTClick and a suction fan number for ccSFClick.
        /// </summary>
        public delegate void OnClickEventArgs(int ClientHanle, int BucketNo);
        /// <summary>
        /// Raised with the client handle and bucket number passed to ccSpiralTank_ccClick.
        /// </summary>
        public event OnClickEventArgs ccSTClick;
        /// <summary>
        /// Raised with the client handle and fan number passed to SuctionFan_ccClick.
        /// </summary>
        public event OnClickEventArgs ccSFClick;

        /// <summary>
        /// Each registered name must match its CLR wrapper's name for bindings to find it; the
        /// handle defaults to 0.
        /// </summary>
        public static readonly DependencyProperty ClientHandle_1Property = DependencyProperty.Register("ClientHandle_1", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        /// <summary>
        /// The setting flag starts false until a binding or caller sets it.
        /// </summary>
        public static readonly DependencyProperty SettingFlag_1Property = DependencyProperty.Register("SettingFlag_1", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));
        /// <summary>
        /// The bucket number defaults to 0 before any value is bound.
        /// </summary>
        public static readonly DependencyProperty BucketNo_1Property = DependencyProperty.Register("BucketNo_1", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        /// <summary>
        /// The default is Visible, so the bucket shows unless a binding hides it.
        /// </summary>
        public static readonly DependencyProperty ShowBucket_1Property = DependencyProperty.Register("ShowBucket_1", typeof(Visibility), typeof(FeederSetting), new UIPropertyMetadata(Visibility.Visible));
        /// <summary>
        /// The default is the empty string, not null, so text bindings show nothing rather than
        /// failing on null.
        /// </summary>
        public static readonly DependencyProperty MaterialNo_1Property = DependencyProperty.Register("MaterialNo_1", typeof(string), typeof(FeederSetting), new UIPropertyMetadata(""));

        /// <summary>
        /// Bindings and styles call GetValue and SetValue directly, bypassing these wrappers, so
        /// any logic added to a wrapper would not run for bound updates.
        /// </summary>
        public int ClientHandle_1
        {
            get { return (int)GetValue(ClientHandle_1Property); }
            set { SetValue(ClientHandle_1Property, value); }
        }

        /// <summary>
        /// Holds whatever the binding or caller supplies; the control does not read it itself.
        /// </summary>
        public bool SettingFlag_1

        {
            get { return (bool)GetValue(SettingFlag_1Property); }
            set { SetValue(SettingFlag_1Property, value); }
        }

        /// <summary>
        /// Has no range check; any int a binding supplies is stored as given.
        /// </summary>
        public int BucketNo_1

        {
            get { return (int)GetValue(BucketNo_1Property); }
            set { SetValue(BucketNo_1Property, value); }
        }

        /// <summary>
        /// Collapsed or Hidden values are passed straight to whatever element binds to it.
        /// </summary>
        public Visibility ShowBucket_1 
        {
            get { return (Visibility)GetValue(ShowBucket_1Property); }
            set { SetValue(ShowBucket_1Property, value); }
        }

        /// <summary>
        /// Stored as a string, so material codes with leading zeros or letters keep their exact
        /// text.
        /// </summary>
        public string MaterialNo_1
        {
            get { return (string)GetValue(MaterialNo_1Property); }
            set { SetValue(MaterialNo_1Property, value); }
        }

        /// <summary>
        /// Registered apart from the other slot-1 properties, with the same false default as
        /// SettingFlag_1.
        /// </summary>
        public static readonly DependencyProperty Suctioning_1Property = DependencyProperty.Register("Suctioning_1", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));

        /// <summary>
        /// Like the other wrappers, this only passes the value through the property store.
        /// </summary>
        public bool Suctioning_1 
        {
            get { return (bool)GetValue(Suctioning_1Property); }
            set { SetValue(Suctioning_1Property, value); }
        }

        /// <summary>
        /// Slot 2 repeats slot 1's set of properties with its own registrations and the same
        /// defaults.
        /// </summary>
        public static readonly DependencyProperty ClientHandle_2Property = DependencyProperty.Register("ClientHandle_2", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        public static readonly DependencyProperty SettingFlag_2Property = DependencyProperty.Register("SettingFlag_2", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));
        public static readonly DependencyProperty BucketNo_2Property = DependencyProperty.Register("BucketNo_2", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        public static readonly DependencyProperty ShowBucket_2Property = DependencyProperty.Register("ShowBucket_2", typeof(Visibility), typeof(FeederSetting), new UIPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty MaterialNo_2Property = DependencyProperty.Register("MaterialNo_2", typeof(string), typeof(FeederSetting), new UIPropertyMetadata(""));

        /// <summary>
        /// Read and written through the same store as the slot 1 handle; nothing links the two.
        /// </summary>
        public int ClientHandle_2
        {
            get { return (int)GetValue(ClientHandle_2Property); }
            set { SetValue(ClientHandle_2Property, value); }
        }

        public bool SettingFlag_2

        {
            get { return (bool)GetValue(SettingFlag_2Property); }
            set { SetValue(SettingFlag_2Property, value); }
        }

        public int BucketNo_2

        {
            get { return (int)GetValue(BucketNo_2Property); }
            set { SetValue(BucketNo_2Property, value); }
        }

        public Visibility ShowBucket_2
        {
            get { return (Visibility)GetValue(ShowBucket_2Property); }
            set { SetValue(ShowBucket_2Property, value); }
        }

        public string MaterialNo_2
        {
            get { return (string)GetValue(MaterialNo_2Property); }
            set { SetValue(MaterialNo_2Property, value); }
        }

        /// <summary>
        /// Slot 2's suctioning flag, defaulting to false like the other slots.
        /// </summary>
        public static readonly DependencyProperty Suctioning_2Property = DependencyProperty.Register("Suctioning_2", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));


        public bool Suctioning_2
        {
            get { return (bool)GetValue(Suctioning_2Property); }
            set { SetValue(Suctioning_2Property, value); }
        }

        /// <summary>
        /// Slot 3 repeats the same set of properties and defaults.
        /// </summary>
        public static readonly DependencyProperty ClientHandle_3Property = DependencyProperty.Register("ClientHandle_3", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        public static readonly DependencyProperty SettingFlag_3Property = DependencyProperty.Register("SettingFlag_3", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));
        public static readonly DependencyProperty BucketNo_3Property = DependencyProperty.Register("BucketNo_3", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        public static readonly DependencyProperty ShowBucket_3Property = DependencyProperty.Register("ShowBucket_3", typeof(Visibility), typeof(FeederSetting), new UIPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty MaterialNo_3Property = DependencyProperty.Register("MaterialNo_3", typeof(string), typeof(FeederSetting), new UIPropertyMetadata(""));

        public int ClientHandle_3
        {
            get { return (int)GetValue(ClientHandle_3Property); }
            set { SetValue(ClientHandle_3Property, value); }
        }

        public bool SettingFlag_3

        {
            get { return (bool)GetValue(SettingFlag_3Property); }
            set { SetValue(SettingFlag_3Property, value); }
        }

        public int BucketNo_3

        {
            get { return (int)GetValue(BucketNo_3Property); }
            set { SetValue(BucketNo_3Property, value); }
        }

        public Visibility ShowBucket_3
        {
            get { return (Visibility)GetValue(ShowBucket_3Property); }
            set { SetValue(ShowBucket_3Property, value); }
        }

        public string MaterialNo_3
        {
            get { return (string)GetValue(MaterialNo_3Property); }
            set { SetValue(MaterialNo_3Property, value); }
        }

        /// <summary>
        /// Slot 3's suctioning flag, with the same false default.
        /// </summary>
        public static readonly DependencyProperty Suctioning_3Property = DependencyProperty.Register("Suctioning_3", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));

        public bool Suctioning_3
        {
            get { return (bool)GetValue(Suctioning_3Property); }
            set { SetValue(Suctioning_3Property, value); }
        }

        /// <summary>
        /// Slot 4 repeats the same set of properties and defaults and is the last numbered slot.
        /// </summary>
        public static readonly DependencyProperty ClientHandle_4Property = DependencyProperty.Register("ClientHandle_4", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        public static readonly DependencyProperty SettingFlag_4Property = DependencyProperty.Register("SettingFlag_4", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));
        public static readonly DependencyProperty BucketNo_4Property = DependencyProperty.Register("BucketNo_4", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));
        public static readonly DependencyProperty ShowBucket_4Property = DependencyProperty.Register("ShowBucket_4", typeof(Visibility), typeof(FeederSetting), new UIPropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty MaterialNo_4Property = DependencyProperty.Register("MaterialNo_4", typeof(string), typeof(FeederSetting), new UIPropertyMetadata(""));

        public int ClientHandle_4
        {
            get { return (int)GetValue(ClientHandle_4Property); }
            set { SetValue(ClientHandle_4Property, value); }
        }

        public bool SettingFlag_4

        {
            get { return (bool)GetValue(SettingFlag_4Property); }
            set { SetValue(SettingFlag_4Property, value); }
        }

        public int BucketNo_4

        {
            get { return (int)GetValue(BucketNo_4Property); }
            set { SetValue(BucketNo_4Property, value); }
        }

        public Visibility ShowBucket_4
        {
            get { return (Visibility)GetValue(ShowBucket_4Property); }
            set { SetValue(ShowBucket_4Property, value); }
        }

        public string MaterialNo_4
        {
            get { return (string)GetValue(MaterialNo_4Property); }
            set { SetValue(MaterialNo_4Property, value); }
        }

        /// <summary>
        /// Slot 4's suctioning flag, with the same false default.
        /// </summary>
        public static readonly DependencyProperty Suctioning_4Property = DependencyProperty.Register("Suctioning_4", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));

        public bool Suctioning_4
        {
            get { return (bool)GetValue(Suctioning_4Property); }
            set { SetValue(Suctioning_4Property, value); }
        }

        /// <summary>
        /// A panel-wide flag that is not tied to any numbered slot; it defaults to false.
        /// </summary>
        public static readonly DependencyProperty FillRunProperty = DependencyProperty.Register("FillRun", typeof(bool), typeof(FeederSetting), new UIPropertyMetadata(false));

        public bool FillRun
        {
            get { return (bool)GetValue(FillRunProperty); }
            set { SetValue(FillRunProperty, value); }
        }

        /// <summary>
        /// A panel-wide handle for the fill operation, separate from the four slot handles; it
        /// defaults to 0.
        /// </summary>
        public static readonly DependencyProperty FillClientHandleProperty = DependencyProperty.Register("FillClientHandle", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));

        public int FillClientHandle
        {
            get { return (int)GetValue(FillClientHandleProperty); }
            set { SetValue(FillClientHandleProperty, value); }
        }
        /// <summary>
        /// A panel-wide fill number, defaulting to 0.
        /// </summary>
        public static readonly DependencyProperty FillNoProperty = DependencyProperty.Register("FillNo", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));


        public int FillNo 
        {
            get { return (int)GetValue(FillNoProperty); }
            set { SetValue(FillNoProperty, value); }
        }

        /// <summary>
        /// Held as an int rather than a bool, so it can carry more than two states; it defaults to
        /// 0.
        /// </summary>
        public static readonly DependencyProperty SuctionStateProperty = DependencyProperty.Register("SuctionState", typeof(int), typeof(FeederSetting), new UIPropertyMetadata(0));


        public int SuctionState
        {
            get { return (int)GetValue(SuctionStateProperty); }
            set { SetValue(SuctionStateProperty, value); }
        }

        /// <summary>
        /// InitializeComponent loads the XAML and must run before any named child element is used.
        /// </summary>
        public FeederSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When nothing is subscribed to ccSTClick, the click is dropped without error.
        /// </summary>
        private void ccSpiralTank_ccClick(int ClientHanle, int BucketNo)
        {
            if (ccSTClick != null)
            {
                ccSTClick(ClientHanle, BucketNo);
            }
        }

        /// <summary>
        /// The fan number is passed in the event's BucketNo position; with no subscriber to
        /// ccSFClick, the click is dropped.
        /// </summary>
        private void SuctionFan_ccClick(int ClientHanle, int SuctionFanNo)
        {
            if (ccSFClick != null)
            {
                ccSFClick(ClientHanle, SuctionFanNo);
            }
        }
    }
}
