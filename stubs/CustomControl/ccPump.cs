// Stand-in for the CustomControl library's suction-port button: a plain button that, when clicked,
// raises ccClick with its ClientHandle and Index (1..3 within its feeder block).
using System.Windows;
using System.Windows.Controls;

namespace CustomControl
{
    public class ccPump : Button
    {
        public static readonly DependencyProperty ClientHandleProperty =
            DependencyProperty.Register("ClientHandle", typeof(int), typeof(ccPump), new PropertyMetadata(0));

        public static readonly DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(int), typeof(ccPump), new PropertyMetadata(0));

        public event ccClickEventHandler ccClick;

        public int ClientHandle
        {
            get { return (int)GetValue(ClientHandleProperty); }
            set { SetValue(ClientHandleProperty, value); }
        }

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            ccClick?.Invoke(ClientHandle, Index);
        }
    }
}
