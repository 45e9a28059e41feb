/*
 * Lets two buttons swap the Arbeitsbereich panel between a FahrzeugControl and an FZControl, each
 * named "Fahrzeuge". The window's own context is used only to create the database when the window
 * is built, before either button can create a control.
 */
namespace DummyProject1
{
    using System.Data.Entity;
    using System.Windows;
    using System.Windows.Controls;
    using DataProject;
    using DataProject.Entities;
    using DummyProject1.Modells;

    public partial class MainWindow : Window
    {
        private KfzContext6Context kt = new KfzContext6Context();

        public MainWindow()
        {
            InitializeComponent();
            // Runs in the constructor, so the database exists before any child control loads
            // vehicles.
            kt.Database.CreateIfNotExists();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first keeps only one vehicle view in the panel at a time.
            Arbeitsbereich.Children.Clear();
            Arbeitsbereich.Children.Add(new FahrzeugControl() {Name = "Fahrzeuge"});
        }
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            Arbeitsbereich.Children.Clear();
            Arbeitsbereich.Children.Add(new FZControl() { Name = "Fahrzeuge" });
        }
    }
}
