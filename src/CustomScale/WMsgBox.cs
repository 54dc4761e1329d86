/*
 * Builds a message window in code, with wrapped text above an OK button that closes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 提示窗口: a small modal message window with a title, the text and an OK button. An alarm
    /// shows its text in red.
    /// </summary>
    public class WMsgBox : Window
    {
        /// <summary>
        /// Passes isAlarm false to the three-argument constructor, so the text keeps the default
        /// foreground.
        /// </summary>
        public WMsgBox(string title, string text)
            : this(title, text, false)
        {
        }

        public WMsgBox(string title, string text, bool isAlarm)
        {
            Title = title;
            // The window takes the size of its panel; MaxWidth 600 on the text makes long messages
            // wrap instead of widening the window.
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;
            Topmost = true;

            TextBlock message = new TextBlock();
            message.Text = text;
            message.FontSize = 20;
            message.Margin = new Thickness(20);
            message.TextWrapping = TextWrapping.Wrap;
            message.MaxWidth = 600;
            if (isAlarm)
                message.Foreground = Brushes.Red;

            Button ok = new Button();
            ok.Content = "OK";
            ok.Width = 100;
            ok.Margin = new Thickness(0, 0, 0, 20);
            // IsDefault lets Enter press the button, and the button's Click closes the window.
            ok.IsDefault = true;
            ok.Click += (sender, e) => Close();

            StackPanel panel = new StackPanel();
            panel.Children.Add(message);
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
