/*
 * Checks that the language and auto-download choices made in the main window reach both the saved
 * settings and the window's texts. The language test sets the setting before Open and answers the
 * restart prompt with Cancel. It then calls Open again, which closes the old window, to act as the
 * restart. Settings.Default.Reload rereads the stored values, so each assertion after it shows
 * that a choice was saved and not only held in memory.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalvalor.Properties;

namespace Zalvalor.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChosenLanguageIsSavedOfferedARestartAndUsedByTheWindow()
        {
            using (Harness run = new Harness("ready"))
            {
                Settings.Default.language = "german";
                run.Open();
                Assert.Equal("Alarme", run.Get<GroupBox>("groupAlarms").Text);
                Assert.Equal("Einstellungen speichern", run.Get<Button>("save_btn").Text);
                Assert.Equal("Tage", run.Get<Label>("label12").Text);
                Assert.Equal("Beenden", run.Get<ToolStripMenuItem>("quitToolStripMenuItem").Text);
                Assert.Equal(CheckState.Checked, run.Get<ToolStripMenuItem>("germanToolStripMenuItem").CheckState);

                // Cancel declines the restart, so the window stays open while the new language is
                // still expected to be saved.
                run.Answer = DialogResult.Cancel;
                run.Get<ToolStripMenuItem>("frenchToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "La nouvelle langue sera utilisée après un redémarrage. Redémarrer maintenant ?" }, run.Messages);
                Settings.Default.Reload();
                Assert.Equal("french", Settings.Default.language);

                // The restart.
                run.Open();
                run.WaitForLogger();
                Assert.Equal("Enregistrer les réglages", run.Get<Button>("save_btn").Text);
                Assert.Equal("Numéro de série : 21004512", run.Get<Label>("serial_lbl").Text);
                Assert.Equal("L'enregistreur est prêt à enregistrer.", run.Get<Label>("serverResponses_lbl").Text);
                Assert.Equal(CheckState.Checked, run.Get<ToolStripMenuItem>("frenchToolStripMenuItem").CheckState);

                // An L alarm of 9, above the H alarm of 8, makes sending the labels fail with a
                // message in the chosen language.
                run.Get<NumericUpDown>("chart_l").Value = 9;
                Harness.Click(run.Form, "send_labels_Click");
                Assert.Equal("L'alarme H (8) doit être supérieure à l'alarme L (9).", run.Messages.Last());
            }
        }

        [Fact]
        public void AutoDownloadSettingsAreSavedOnOkAndShownWhenTheDialogCloses()
        {
            using (Harness run = new Harness())
            {
                Settings.Default.autodownload_path = "/var/tmp";
                FormManager form = run.Open();
                // Cancel runs first and OK second, with the dialog filled the same way both times.
                // So only the OK pass can account for the values found after Reload.
                foreach (string button in new[] { "Cancel", "OK" })
                {
                    run.OnDialog = dialog =>
                    {
                        ((CheckBox)dialog.Controls["enabled_chk"]).Checked = true;
                        dialog.Controls["path_txtbx"].Text = run.Folder;
                        dialog.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                    };
                    Harness.Click(form, "autoDownloadToolStripMenuItem_Click");
                }

                Assert.Equal("ON", run.Get<Label>("autodownloadEnabled_lbl").Text);
                Assert.Equal("Download Location : " + run.Folder, run.Get<Label>("downloadLocation_lbl").Text);
                Settings.Default.Reload();
                Assert.True(Settings.Default.autodownload_enabled);
                Assert.Equal(run.Folder, Settings.Default.autodownload_path);
            }
        }
    }
}
