using System.Linq;
using System.Windows.Forms;
using Inventor;
using InventorHost;
using ITiPropertyBrowser2025;
using Xunit;
using Application = Inventor.Application;

public class AddInServerTests
{
    [Fact]
    public void ActivateDocksThePanelWithTheGridDisabled()
    {
        PanelTables.Clear();
        Application app = SampleModel.Build();
        var server = new StandardAddInServer();

        // Every session after the add-in's first load passes false.
        var dialogs = ModalDialogs.Run(() => server.Activate(new ApplicationAddInSite(app), false));

        DockableWindow window = app.UserInterfaceManager.DockableWindows["ITi iProperty-Browser"];
        Assert.Equal(DockingStateEnum.kDockRight, window.DockingState);
        Assert.True(window.Visible);
        var panel = Assert.IsType<frmIPropBrowser>(Control.FromHandle(window.Children[0]));
        Assert.False(panel.propertyGrid.Enabled);
        // With no saved preset the panel says so and offers the Options dialog.
        Assert.IsType<frmIPropsAuswählen>(dialogs.Last());
        server.Deactivate();
        PanelTables.Clear();
    }
}
