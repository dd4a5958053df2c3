using System.Windows.Forms;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void FormShows()
    {
        using (var f = new Form()) { f.Show(); Assert.True(f.Visible); }
    }
}
