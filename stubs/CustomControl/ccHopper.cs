// Stand-in for the CustomControl library's hopper tile: a plain button that, when clicked, raises
// ccClick with the ClientHandle and BucketNo of the bucket it shows (its DataContext).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CustomControl
{
    public class ccHopper : Button
    {
        public static readonly DependencyProperty ClientHandleProperty =
            DependencyProperty.Register("ClientHandle", typeof(int), typeof(ccHopper), new PropertyMetadata(0));

        public static readonly DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(int), typeof(ccHopper), new PropertyMetadata(0));

        public event ccClickEventHandler ccClick;

        public ccHopper()
        {
            SetBinding(ClientHandleProperty, new Binding("ClientHandle"));
            SetBinding(IndexProperty, new Binding("BucketNo"));
        }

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
