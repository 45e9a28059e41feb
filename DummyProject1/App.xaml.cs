namespace DummyProject1 {
    using System.Windows;
    
    
    public partial class App : Application {
    }
}
