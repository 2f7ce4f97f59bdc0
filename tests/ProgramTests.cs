/*
 * Runs the application's real entry point on its own STA thread, the apartment model Windows Forms
 * needs. The first Application.Idle callback records the first open form's title and closes that
 * form so Main can return. The test then checks the captured title, that no exception escaped, and
 * that the embedded libzplay resource loads.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TestC2b.Tests
{
    /// <summary>
    ///     启动：Program.Main 打开主窗口，资源按程序所找的名字嵌入
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void MainOpensMainFormAndResourcesHoldLibzplay()
        {
            string title = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                EventHandler close = null;
                close = (sender, e) =>
                {
                    // Unsubscribing first keeps the handler from running again while the form is
                    // closing.
                    Application.Idle -= close;
                    var form = Application.OpenForms[0];
                    title = form.Text;
                    form.Close();
                };
                try
                {
                    Application.Idle += close;
                    typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // Joining with a 60-second limit fails the test instead of hanging if the form never
            // closes.
            Assert.True(thread.Join(60000), "MainForm did not close");
            Assert.Null(error);
            Assert.Equal("TestC2b", title);
            Assert.NotNull(Properties.Resources.libzplay);
        }
    }
}
