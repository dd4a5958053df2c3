using Inventor;
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.FileIO;
using System.IO;
using IT2023Translate;
using System.Reflection;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    /// <summary>
    /// The class ID is read back from this attribute to register the dockable window, so it must
    /// stay stable across builds or Inventor treats the window as new and loses its saved layout.
    /// </summary>
    [Guid("F4B6B8AE-3E7D-499D-A96A-EC313BD81AE2")]
    public class StandardAddInServer : ApplicationAddInServer
    {
        // Inventor application object.
        Inventor.Application m_inventorApplication;
        frmIPropBrowser forms1;
        DockableWindow forms1_cdw = null;
        #region ApplicationAddInServer Members

        public void Activate(ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            // This method is called by Inventor when it loads the addin.
            // The AddInSiteObject provides access to the Inventor Application object.
            // The FirstTime flag indicates if the addin is loaded for the first time.

            // Initialize AddIn members.
            m_inventorApplication = addInSiteObject.Application;
            // Passed as the current version to the update check on unload.
            Properties.Settings.Default.Version = "16.02.2024";
            // Runs on every load, not only the first, before the panel is built.
            FolderSync.SyncFolders();
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            if (firstTime == true)
            {
                m_inventorApplication = addInSiteObject.Application;
            }
            // The dockable window and panel are created on every load, not only the first.
            Add_DockableWindows();

        }
        private void Add_DockableWindows()
        {
            UserInterfaceManager oUserInterfaceManager;
            oUserInterfaceManager = m_inventorApplication.UserInterfaceManager;

            //Dockable Window for iProperty - Browser
            // Get the class ID of the add-in.
            var attributes = (GuidAttribute)Attribute.GetCustomAttribute(typeof(StandardAddInServer), typeof(GuidAttribute));
            // Inventor expects the class ID in braces, e.g. "{F4B6B8AE-...}".
            string _ClassId = "{" + attributes.Value + "}";
            // Create the dockable window.
            forms1_cdw = oUserInterfaceManager.DockableWindows.Add(_ClassId, "ITi iProperty-Browser", "ITi iProperty-Browser");

            // The panel must exist before its handle can be parented into the dockable window.
            forms1 = new frmIPropBrowser(m_inventorApplication);
            // Store a reference to the control.
            forms1_cdw.AddChild(forms1.Handle);
            // Initialize the visibility. If the dockable window is
            // being customized then it might exist from a previous session.
            if (forms1_cdw.IsCustomized == false)
            {
                //Set the initial style and state of the dockable window.
                forms1_cdw.DockingState = DockingStateEnum.kDockRight;

                //Set initial position and size.
                forms1_cdw.Move(50, 50, 200, 300);
            }
            // Floating and left docking are blocked every session, even when the user has
            // customized the window.
            forms1_cdw.DisabledDockingStates = DockingStateEnum.kFloat | DockingStateEnum.kDockLeft;

            //Set the minimum size.
            forms1_cdw.SetMinimumSize(250, 310);
            forms1_cdw.Visible = true;
            //Display dockable window.
            forms1.Show();
            // The licence check runs after the panel is shown, so without a licence the panel
            // stays visible but its property grid is disabled.
            if (!LicenceApiClient.CheckLicense.CheckOut(Control.FromHandle((IntPtr)m_inventorApplication.MainFrameHWND), "YOUR-LICENSE-ID", false))
            {
                forms1.propertyGrid.Enabled = false;
            }
        }
        public void Deactivate()
        {
            // The same key is used to return the licence and to ask for updates.
            string productKey = "YOUR-PRODUCT-KEY";
            LicenceApiClient.CheckLicense.CheckIn(productKey);

            // This method is called by Inventor when the AddIn is unloaded.
            // The AddIn will be unloaded either manually by the user or
            // when the Inventor session is terminated

            if (Properties.Settings.Default.AutoCheckForUpdates)
            {
                string msg = Translator.Translate("Alle generierten Module und Baugruppen können mit dem Updateprogramm gelöscht werden.");
                string title = Translator.Translate("Updateprogramm starten?");
                string opnQm = null;
                bool chKpN = false;

                // fi_ is not read afterwards.
                FileInfo fi_ = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string fName = title;
                string fText = msg;
                LicenceApiClient.UpdateManager.CheckForUpdate(null,
                    productKey,
                    Properties.Settings.Default.Version,
                    fName,
                    fText,
                    ref opnQm,
                    ref chKpN

                    );
            }
            if (m_inventorApplication != null && System.Runtime.InteropServices.Marshal.IsComObject(m_inventorApplication))
            {
                // The application object is released and nulled before collection so the COM
                // reference does not keep Inventor alive after unload.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_inventorApplication);
            }
            m_inventorApplication = null;

            // The collection queues the released COM wrappers, and waiting for finalizers lets
            // them finish before unload ends.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void ExecuteCommand(int commandID)
        {
            // Note:this method is now obsolete, you should use the 
            // ControlDefinition functionality for implementing commands.
        }

        public object Automation
        {
            // This property is provided to allow the AddIn to expose an API 
            // of its own to other programs. Typically, this  would be done by
            // implementing the AddIn's API interface in a class and returning 
            // that class object through this property.

            get
            {
                // Exposes this object, so other programs can call Update and SupressUpdate below.
                return this;
            }
        }

        #endregion
        public StandardAddInServer()
        {
        }

        public void Update()
        {
            // forms1 is set when the add-in is loaded; calling this before that throws.
            forms1.UpdateIpropertyBrowser();
        }
        public void SupressUpdate(bool supress)
        {
            forms1.SupressUpdate = supress;
        }

    }
}
