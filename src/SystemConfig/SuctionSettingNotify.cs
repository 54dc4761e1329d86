/*
 * Holds twelve bucket entries, each a BucketValueNotify built with its own number from 1 to 12, so
 * all twelve properties are non-null right after construction. Each entry carries a plain bucket
 * number and three values (a bool, an int and a string) whose setters raise PropertyChanged, so
 * WPF bindings or any other subscriber see every assignment.
 */
using System;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class SuctionSettingNotify
    {
        /// <summary>
        /// The twelve properties have public setters, so a caller can swap in another instance; the
        /// constructor only supplies the starting ones.
        /// </summary>
        public BucketValueNotify BucketValueNotify_01 { get; set; }
        public BucketValueNotify BucketValueNotify_02 { get; set; }
        public BucketValueNotify BucketValueNotify_03 { get; set; }
        public BucketValueNotify BucketValueNotify_04 { get; set; }
        public BucketValueNotify BucketValueNotify_05 { get; set; }
        public BucketValueNotify BucketValueNotify_06 { get; set; }
        public BucketValueNotify BucketValueNotify_07 { get; set; }
        public BucketValueNotify BucketValueNotify_08 { get; set; }
        public BucketValueNotify BucketValueNotify_09 { get; set; }
        public BucketValueNotify BucketValueNotify_10 { get; set; }
        public BucketValueNotify BucketValueNotify_11 { get; set; }
        public BucketValueNotify BucketValueNotify_12 { get; set; }
        public SuctionSettingNotify()
        {


            // Suffix and number match one to one: BucketValueNotify_01 gets BucketNo 1, and so on
            // up to BucketValueNotify_12 with 12.
            this.BucketValueNotify_01 = new BucketValueNotify(1);
            this.BucketValueNotify_02 = new BucketValueNotify(2);
            this.BucketValueNotify_03 = new BucketValueNotify(3);
            this.BucketValueNotify_04 = new BucketValueNotify(4);
            this.BucketValueNotify_05 = new BucketValueNotify(5);
            this.BucketValueNotify_06 = new BucketValueNotify(6);
            this.BucketValueNotify_07 = new BucketValueNotify(7);
            this.BucketValueNotify_08 = new BucketValueNotify(8);
            this.BucketValueNotify_09 = new BucketValueNotify(9);
            this.BucketValueNotify_10 = new BucketValueNotify(10);
            this.BucketValueNotify_11 = new BucketValueNotify(11);
            this.BucketValueNotify_12 = new BucketValueNotify(12);
        }
    }
    public  class BucketValueNotify : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached; with no subscriber a set
        /// just stores the value.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Backing values that a reader gets before any setter has run.
        /// </summary>
        bool _BucketSetting = false;
        int _ClientHandle = 0;
        string _TitleNo = "";
        /// <summary>
        /// BucketNo is a plain auto-property and raises no change notification, unlike the three
        /// values below.
        /// </summary>
        public BucketValueNotify(int BucketNo)
        {
            this.BucketNo = BucketNo;
        }
        public int BucketNo { get; set; }
        public bool BucketSetting
        {
            set
            {
                if (_BucketSetting != value)
                {
                    _BucketSetting = value;
                }
                // The notification is raised after every set, even when the new value equals the
                // stored one, so bound views refresh on repeated assignments too.
                this.OnPropertyChanged("BucketSetting");

            }
            get { return _BucketSetting; }
        }
        public int ClientHandle
        {
            set
            {
                if (_ClientHandle != value)
                {
                    _ClientHandle = value;
                }
                this.OnPropertyChanged("ClientHandle");

            }
            get { return _ClientHandle; }
        }
        public string TitleNo
        {
            set
            {
                // String != compares contents, so assigning an equal string leaves the field
                // unchanged but still notifies below.
                if (_TitleNo != value)
                {
                    _TitleNo = value;
                }
                this.OnPropertyChanged("TitleNo");

            }
            get { return _TitleNo; }
        }
        public void Dispose()
        {

        }
    }
}
