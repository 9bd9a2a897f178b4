// The part of Page that Silverlight's build generates from Page.xaml.
namespace SilverlightApplication3
{
    public partial class Page : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Canvas Map;

        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SilverlightApplication3;component/Page.xaml", System.UriKind.Relative));
            this.Map = ((System.Windows.Controls.Canvas)(this.FindName("Map")));
        }
    }
}
