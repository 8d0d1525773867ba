using System.Windows.Forms;
using DevExpress.XtraBars;
using Xunit;

namespace SynchPST.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void FirstDayOpensMainWindowWithoutTrialDialog()
        {
            Start.Fresh();
            string footer = null, caption = null;
            bool trialShown = false;
            using (var d = new Dialogs())
            {
                d.On<frmTrial>(f => { trialShown = true; f.Close(); });
                d.On<frmMain>(f =>
                {
                    footer = Dialogs.Field<BarStaticItem>(f, "stbLicensedTo").Caption;
                    caption = f.Text;
                    f.Close();
                });
                Start.Run();
            }
            Assert.False(trialShown);
            Assert.Equal("This copy is not licensed. There are 30 days left for evaluation!", footer);
            Assert.Contains("Demo", caption);
        }
    }
}
