using System.ComponentModel;
using System.Windows.Media;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 运行按钮属性: caption, colours, enabled state and font size of the start button
    /// (PART_ButtonStart), which binds to these properties. Each setter raises PropertyChanged
    /// only when the value changes.
    /// </summary>
    public class RunButtonAttributeNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 按钮标题
        /// </summary>
        private string _TitleName = "";
        public string TitleName
        {
            get { return _TitleName; }
            set
            {
                if (_TitleName != value)
                {
                    _TitleName = value;
                    OnPropertyChanged("TitleName");
                }
            }
        }

        /// <summary>
        /// 背景色; null until the machine sets its first state.
        /// </summary>
        private Brush _Background = null;
        public Brush Background
        {
            get { return _Background; }
            set
            {
                if (_Background != value)
                {
                    _Background = value;
                    OnPropertyChanged("Background");
                }
            }
        }

        /// <summary>
        /// 前景色
        /// </summary>
        private Brush _Foreground = null;
        public Brush Foreground
        {
            get { return _Foreground; }
            set
            {
                if (_Foreground != value)
                {
                    _Foreground = value;
                    OnPropertyChanged("Foreground");
                }
            }
        }

        /// <summary>
        /// 使能
        /// </summary>
        private bool _Enable = false;
        public bool Enable
        {
            get { return _Enable; }
            set
            {
                if (_Enable != value)
                {
                    _Enable = value;
                    OnPropertyChanged("Enable");
                }
            }
        }

        /// <summary>
        /// 字体大小. It starts at 12, because a button font size must be greater than 0; the
        /// machine sets it from its height once it is laid out.
        /// </summary>
        private double _FontSize = 12;
        public double FontSize
        {
            get { return _FontSize; }
            set
            {
                if (_FontSize != value)
                {
                    _FontSize = value;
                    OnPropertyChanged("FontSize");
                }
            }
        }
    }
}
