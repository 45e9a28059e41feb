/*
 * Shows vehicles from this control's own context in grids bound to the fahrzeugeViewSource
 * resource, and adds a vehicle with a random number on a button click. The constructor loads the
 * Fahrzeuges set, and the Loaded handler then points the view source at its Local collection. New
 * entities are added to that same collection, so they show up without rebinding.
 */
namespace DummyProject1.Modells
{
    using DataProject;
    using DataProject.Entities;
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public partial class FZControl : UserControl
    {
        private KfzContext6Context _kt = new KfzContext6Context();

        public FZControl()
        {
            InitializeComponent();
            // Fills Local, which the Loaded handler binds; without Load both grids would start
            // empty. Skipped in the designer, like the Loaded handler.
            if (!DesignerProperties.GetIsInDesignMode(this))
                _kt.Fahrzeuges.Load();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Random r = new Random();
            // Gives a number from 1 to 999; for example, 42 yields "Car42" and "SAD-TT-42". Names
            // can repeat across clicks, but the Guid ID stays unique.
            int i = r.Next(1,1000);
            var toAdd = new Fahrzeuge()
                {
                    ID = Guid.NewGuid(),
                    Name = "Car"+i,
                    Ablaufsimkarte = new DateTime(2011,1,1),
                    Kennzeichen = "SAD-TT-"+i
                };
            // Adding the vehicle puts it into Local, so the grid shows it before it is saved.
            _kt.Fahrzeuges.Add(toAdd);
            _kt.SaveChanges();
            // Find checks the tracked entities first, so it returns the tracked toAdd instance.
            var added = _kt.Fahrzeuges.Find(toAdd.ID);

            FahrzeugGrid.SelectedItem = added;
            // Passing null supplies no action to run after scrolling.
            FahrzeugGrid.ScrollIntoViewAsync(added, null);
        }

        private void FZControl1_Loaded(object sender, RoutedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                var fahrzeugeViewSource = ((CollectionViewSource)(this.Resources["fahrzeugeViewSource"]));
                // Load data by setting the CollectionViewSource.Source property:
                fahrzeugeViewSource.Source = _kt.Fahrzeuges.Local;
            }
        }
    }
}
