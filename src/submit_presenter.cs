using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SilverlightApplication3
{
    /// <summary>
    /// The highscore form at the end of a game: a name box and a submit button. Submit puts the
    /// typed name into the achievement and hands it on through send_Score.
    /// </summary>
    public class submit_presenter
    {
        public delegate void submit_delegate(ServiceReference1.achievement score_in);
        public event submit_delegate send_Score;

        ServiceReference1.achievement _achievement;
        Canvas submit_score = new Canvas();
        TextBlock name_label = new TextBlock();
        TextBox name_box = new TextBox();
        Button B_submit = new Button();

        public Canvas Submit_score { get { return submit_score; } }

        /// <summary>
        /// The canvas has no background, so the text the page shows under it stays in sight.
        /// </summary>
        public submit_presenter(double x_in, double y_in, double width_in, double height_in, ServiceReference1.achievement achievement_in)
        {
            _achievement = achievement_in;
            submit_score.Width = width_in;
            submit_score.Height = height_in;
            submit_score.SetValue(Canvas.LeftProperty, x_in);
            submit_score.SetValue(Canvas.TopProperty, y_in);

            name_label.Text = "score : " + achievement_in.score + "   your name :";
            name_label.Foreground = new SolidColorBrush(Colors.Orange);
            name_label.SetValue(Canvas.LeftProperty, 10.0);
            name_label.SetValue(Canvas.TopProperty, 90.0);

            name_box.Width = width_in - 20;
            name_box.Height = 25;
            name_box.SetValue(Canvas.LeftProperty, 10.0);
            name_box.SetValue(Canvas.TopProperty, 110.0);

            B_submit.Width = 100;
            B_submit.Height = 30;
            B_submit.Content = "submit";
            B_submit.SetValue(Canvas.LeftProperty, 10.0);
            B_submit.SetValue(Canvas.TopProperty, 150.0);
            B_submit.Background = new SolidColorBrush(Colors.Gray);
            B_submit.Click += new RoutedEventHandler(B_submit_score);

            submit_score.Children.Add(name_label);
            submit_score.Children.Add(name_box);
            submit_score.Children.Add(B_submit);
        }

        private void B_submit_score(object sender, RoutedEventArgs e)
        {
            _achievement.name = name_box.Text;
            if (send_Score != null) send_Score(_achievement);
        }
    }
}
