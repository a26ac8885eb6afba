using System;
using System.Reflection;
using System.Windows;

namespace ZALROVO
{
    /// <summary>
    /// Interaction logic for Info.xaml: the program's name and version.
    /// </summary>
    public partial class Info : Window
    {
        public Info()
        {
            InitializeComponent();
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            InfoText.Text = String.Format("{0}\nVersion {1}", name.Name, name.Version);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
