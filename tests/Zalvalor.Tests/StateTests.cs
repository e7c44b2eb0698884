using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Zalvalor.Tests
{
    public class StateTests
    {
        [Fact]
        public void BlankLoggerGetsAnIdAndTheFormSettingsWithoutSave()
        {
            using (Harness run = new Harness("blank"))
            {
                run.Open();
                Label response = run.Get<Label>("serverResponses_lbl");
                string shownWhileSaving = null;
                // Right after the tick that asks the worker to write the settings.
                run.Get<Timer>("FormUpdateTimer").Tick += (sender, e) =>
                {
                    // Only the first tick that sees WriteSettings records the label.
                    if (shownWhileSaving != null || !(bool)Harness.Field(run.Form, "WriteSettings")) return;
                    shownWhileSaving = response.Text;
                    // Answered inside the tick without pumping this thread, while the worker waits
                    // on its box.
                    run.AnswerWorkerMessage();
                };
                // The logger reports READY and the worker's box has been answered.
                run.WaitFor(() => run.Memory("state") == "READY" && run.Messages.Count > 0);

                Assert.Matches("^[0-9]{12}$", run.Memory("id"));
                // A blank logger gets the measures and sampling values the form shows.
                Assert.Equal("8000", run.Memory("measures"));
                Assert.Equal("60", run.Memory("sampling"));
                Assert.Equal(new[] { "Settings saved successfully." }, run.Messages);
                Assert.Equal("New logger: it is being configured with the settings shown.", shownWhileSaving);
                run.WaitFor(() => response.Text == "The logger is ready to record.");
            }
        }

        [Fact]
        public void DataflowLoggerShowsOnlyTheDataflowMessage()
        {
            using (Harness run = new Harness("ready", "dataflow = 1"))
            {
                run.Open();
                run.WaitForLogger();

                Label response = run.Get<Label>("serverResponses_lbl");
                Assert.Equal("This logger is managed by the Dataflow agent: please use Dataflow.", response.Text);
                Assert.Equal(Color.Red, response.ForeColor);
                // A Dataflow logger leaves the serial unknown, the save button disabled and the
                // battery hidden.
                Assert.Equal("Serial number : Unknown", run.Get<Label>("serial_lbl").Text);
                Assert.False(run.Get<Button>("save_btn").Enabled);
                Assert.False(run.Get<NewProgressBar>("battery_bar").Visible);
            }
        }
    }
}
