/*
 * Checks the base dialog's buttons: the OK button's image list holds two images, clicking OK
 * leaves the result at None, and Esc sets Cancel.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Station.Common.Tests
{
    public class DialogFormTests
    {
        [Fact]
        public void OpensWithBothIconsAndOnlyCancelOrEscCloses()
        {
            Frm_DialogForm form = new Frm_DialogForm();
            Button ok = (Button)form.Controls["button_ok"];
            Assert.Equal(2, ok.ImageList.Images.Count);
            Assert.Equal("cross.png", ok.ImageList.Images.Keys[1]);

            // Abort is not expected from the form, so if the Shown handler never runs, both
            // asserts fail.
            DialogResult afterOk = DialogResult.Abort;
            DialogResult afterEsc = DialogResult.Abort;
            // Runs once the form is shown inside the modal loop, so the click and the key act on a
            // live dialog.
            form.Shown += delegate
            {
                ok.PerformClick();
                afterOk = form.DialogResult;
                // What the form does with Esc pressed in any of its controls.
                typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { Keys.Escape });
                afterEsc = form.DialogResult;
                // Cancel already closes the modal dialog; otherwise it is closed here so
                // ShowDialog returns.
                if (afterEsc != DialogResult.Cancel)
                    form.Close();
            };
            form.ShowDialog();

            Assert.Equal(DialogResult.None, afterOk);
            Assert.Equal(DialogResult.Cancel, afterEsc);
        }
    }
}
