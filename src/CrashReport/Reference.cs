namespace Jaltetor.TechWriter.CrashReport {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void SendCompletedEventHandler(object sender, SendCompletedEventArgs e);
}
