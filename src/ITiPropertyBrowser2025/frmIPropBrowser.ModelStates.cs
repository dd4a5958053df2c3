/*
 * Keeps a scope combo box and an edit-all check box in step with Inventor model states, in both
 * directions. RefreshModelStateList reads the states of one of three targets: the active document,
 * the document of a single selected occurrence, or the document behind a drawing's first view.
 * ApplySelectedModelState and OnEditAllCheckedChanged write the user's choice back to Inventor.
 * Document events reach the handlers here, which rebuild the list or call SyncEditAllState only
 * after the host's change completes. The shared IsInitialized flag marks updates made by this code
 * itself, and handlers that see it set return at once, so programmatic changes do not loop back.
 */
using System;
using System.Windows.Forms;
using Inventor;
using IT2023Translate;
using ITiPropertyBrowser2025.Properties;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : Form
    {
        /// <summary>
        /// Rebuilds the list from scratch. The controls start disabled and empty and are enabled
        /// again only when the target has more than one state, so a target with zero or one state,
        /// an in-place edit, or a drawing leaves them disabled.
        /// </summary>
        private void RefreshModelStateList()
        {
            if (SupressUpdate)
            {
                return;
            }
            ScopeComboBox.Enabled = false;
            editAllCheckBox.Enabled = false;
            excelButton.Enabled = false;
            ScopeComboBox.Items.Clear();
            if (inventorApp.ActiveDocument is null)
            {
                return;
            }
            // IsInitialized stays true while items and selection are set, so the list and check
            // box handlers return without writing to Inventor. The early return for no active
            // document never sets it.
            IsInitialized = true;
            // The list shows model states only when the active document itself is being edited;
            // otherwise only the drawing branch below can fill it.
            if (object.Equals(inventorApp.ActiveEditObject, inventorApp.ActiveDocument))
            {
                Inventor.Document document = inventorApp.ActiveDocument;
                Inventor.ComponentOccurrence componentOccurrence = null;
                // SelectSet is 1-based. With exactly one selected occurrence, its definition
                // document is listed, and componentOccurrence is kept so that its own active state
                // can be preselected.
                if (inventorApp.ActiveDocument.SelectSet.Count == 1 && inventorApp.ActiveDocument.SelectSet[1] is Inventor.ComponentOccurrence)
                {
                    componentOccurrence = (Inventor.ComponentOccurrence)inventorApp.ActiveDocument.SelectSet[1];
                    document = (Inventor.Document)componentOccurrence.Definition.Document;
                }
                if (TryGetModelStates(document, out Inventor.ModelStates modelStates))
                {
                    foreach (Inventor.ModelState item in modelStates)
                    {
                        ScopeComboBox.Items.Add(item.Name);
                    }
                    // A single state is selected, but the controls stay disabled because there is
                    // nothing to switch to.
                    if (ScopeComboBox.Items.Count == 1)
                    {
                        ScopeComboBox.SelectedIndex = 0;
                    }
                    else if (ScopeComboBox.Items.Count > 1)
                    {
                        // The preselection depends on whose states are listed: the document's
                        // active state, or the state name the occurrence uses. FindStringExact
                        // returns -1 when the name is absent, which leaves no selection.
                        if (componentOccurrence is null)
                        {
                            ScopeComboBox.SelectedIndex = ScopeComboBox.FindStringExact(modelStates.ActiveModelState.Name);
                        }
                        else
                        {
                            ScopeComboBox.SelectedIndex = ScopeComboBox.FindStringExact(componentOccurrence.ActiveModelState);
                        }
                        ScopeComboBox.Enabled = true;
                        editAllCheckBox.Enabled = true;
                        editAllCheckBox.Checked = (modelStates.MemberEditScope == MemberEditScopeEnum.kEditAllMembers);
                        excelButton.Enabled = true;
                    }
                    // The check box and its icon reflect the document's member edit scope even
                    // while disabled, and the theme picks the dark or light icon.
                    editAllCheckBox.Checked = (modelStates.MemberEditScope == MemberEditScopeEnum.kEditAllMembers);
                    if (editAllCheckBox.Checked)
                    {
                        if (Theme == InventorTheme.Dunkel)
                        {
                            editAllCheckBox.Image = Resources.BearbeitenAlle_DM;
                        }
                        else
                        {
                            editAllCheckBox.Image = Resources.BearbeitenAlle;
                        }
                    }
                    else if (Theme == InventorTheme.Dunkel)
                    {
                        editAllCheckBox.Image = Resources.BearbeitenAktive_DM;
                    }
                    else
                    {
                        editAllCheckBox.Image = Resources.BearbeitenAktive;
                    }
                }
            }
            else if (inventorApp.ActiveDocumentType == DocumentTypeEnum.kDrawingDocumentObject && drawingRadio.Checked)
            {
                // In a drawing with the drawing option checked, the list holds only the model
                // state name of the document referenced by the sheet's first view. A sheet with no
                // views leaves the list empty.
                Inventor.Sheet activeSheet = ((Inventor.DrawingDocument)inventorApp.ActiveDocument).ActiveSheet;
                if (activeSheet.DrawingViews.Count > 0)
                {
                    Inventor.Document referencedDocument = (Inventor.Document)activeSheet.DrawingViews[1].ReferencedDocumentDescriptor.ReferencedDocument;
                    if (referencedDocument is object)
                    {
                        ScopeComboBox.Items.Clear();
                        ScopeComboBox.Items.Add(referencedDocument.ModelStateName);
                        ScopeComboBox.SelectedIndex = 0;
                        editAllCheckBox.Checked = false;
                        editAllCheckBox.Image = Theme == InventorTheme.Dunkel ? Resources.BearbeitenAktive_DM : Resources.BearbeitenAktive;
                    }
                }
            }
            IsInitialized = false;
        }
        /// <summary>
        /// Writes the chosen entry back to Inventor, using the same target rule as
        /// RefreshModelStateList.
        /// </summary>
        private void ApplySelectedModelState(object sender, EventArgs e)
        {
            if (IsInitialized)
            {
                return;
            }
            // With one non-occurrence item selected, the active document's state is activated
            // below, as the list shows that document's states.
            if (inventorApp.ActiveDocument.SelectSet.Count == 1 && inventorApp.ActiveDocument.SelectSet[1] is Inventor.ComponentOccurrence)
            {
                Inventor.ComponentOccurrence componentOccurrence = inventorApp.ActiveDocument.SelectSet[1] as Inventor.ComponentOccurrence;
                if (componentOccurrence is object)
                {
                    if (TryGetModelStates((Inventor.Document)componentOccurrence.Definition.Document, out Inventor.ModelStates occurrenceModelStates))
                    {
                        // A proxy selection is set through the proxy, otherwise on the occurrence
                        // itself. Either way the method returns without raising IsInitialized, so
                        // any change events that follow are handled normally.
                        Inventor.ComponentOccurrenceProxy occurrenceProxy = inventorApp.ActiveDocument.SelectSet[1] as Inventor.ComponentOccurrenceProxy;
                        if (occurrenceProxy is object)
                        {
                            occurrenceProxy.ActiveModelState = ScopeComboBox.SelectedItem.ToString();
                            return;
                        }
                        componentOccurrence.ActiveModelState = ScopeComboBox.SelectedItem.ToString();
                        return;
                    }
                }
            }
            else if (TryGetModelStates(inventorApp.ActiveDocument, out Inventor.ModelStates modelStates))
            {
                // The flag is raised around Activate so that change and new-state events during
                // activation do not rebuild the list mid-call. OnActivateModelState does not check
                // the flag.
                IsInitialized = true;
                try
                {
                    // A failure to activate the named state is shown and the list is read again.
                    modelStates[ScopeComboBox.SelectedItem.ToString()].Activate();
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // RefreshModelStateList does not test IsInitialized, so it runs here and
                    // restores the list to the document's real state.
                    RefreshModelStateList();
                }
                IsInitialized = false;
            }
        }
        /// <summary>
        /// IsActivatingModelState is true between the before and after notifications, and the browser is
        /// refreshed only after the change completes.
        /// </summary>
        private void OnActivateModelState(_Document documentObject, ModelState modelState, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            // kEventNotHandled lets Inventor carry on with the activation as usual.
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            if (beforeOrAfter == EventTimingEnum.kBefore)
            {
                IsActivatingModelState = true;
                return;
            }
            // The flag stays true throughout UpdateIpropertyBrowser and is cleared only
            // afterwards.
            UpdateIpropertyBrowser();
            IsActivatingModelState = false;
        }
        private void HandleDocumentChangeEvent(_Document documentObject, object changedObject, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            // Changes caused by this form's own writes are ignored. Any other document change
            // rebuilds the list once, after it is done.
            if (IsInitialized)
            {
                return;
            }
            if (beforeOrAfter == EventTimingEnum.kAfter)
            {
                RefreshModelStateList();
            }
        }
        private void OnNewModelState(_Document documentObject, ModelState modelState, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            // A new model state reaches the list through the same full rebuild, after the host has
            // created it.
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            if (IsInitialized)
            {
                return;
            }
            if (beforeOrAfter == EventTimingEnum.kAfter)
            {
                RefreshModelStateList();
            }
        }
        /// <summary>
        /// The document whose states the scope list shows: the single selected occurrence's
        /// document, else the active document.
        /// </summary>
        private Inventor.Document EditTargetDocument()
        {
            // The pattern match both tests and casts the selection, so a single non-occurrence
            // selection falls back to the active document.
            return inventorApp.ActiveDocument.SelectSet.Count == 1 && inventorApp.ActiveDocument.SelectSet[1] is Inventor.ComponentOccurrence occurrence ? (Inventor.Document)occurrence.Definition.Document : inventorApp.ActiveDocument;
        }
        /// <summary>
        /// Pushes the check box value to the target document's member edit scope and persists it in
        /// the user settings.
        /// </summary>
        private void OnEditAllCheckedChanged(object sender, EventArgs e)
        {
            if (IsInitialized)
            {
                return;
            }
            if (!TryGetModelStates(EditTargetDocument(), out Inventor.ModelStates modelStates))
            {
                return;
            }
            if (!editAllCheckBox.Checked)
            {
                // The scope is written only when it differs from the check box. For example,
                // unchecking while the scope is already kEditActiveMember does nothing and saves
                // nothing.
                if (modelStates.MemberEditScope == MemberEditScopeEnum.kEditAllMembers)
                {
                    // The flag covers the write, so a document change event raised by it does not
                    // rebuild the list mid-handler.
                    IsInitialized = true;
                    modelStates.MemberEditScope = MemberEditScopeEnum.kEditActiveMember;
                    Settings.Default.AlleModellzuständeBearbeiten = editAllCheckBox.Checked;
                    Settings.Default.Save();
                    ToolTip.SetToolTip(editAllCheckBox, Translator.Translate(StringTable.GetString(32104), 61, "", ""));
                    editAllCheckBox.Image = Theme == InventorTheme.Dunkel ? Resources.BearbeitenAktive_DM : Resources.BearbeitenAktive;
                    IsInitialized = false;
                }
            }
            else if (modelStates.MemberEditScope == MemberEditScopeEnum.kEditActiveMember)
            {
                // Same steps for switching to all members: write the scope, save the setting, then
                // update the tooltip and icon.
                IsInitialized = true;
                modelStates.MemberEditScope = MemberEditScopeEnum.kEditAllMembers;
                Settings.Default.AlleModellzuständeBearbeiten = editAllCheckBox.Checked;
                Settings.Default.Save();
                ToolTip.SetToolTip(editAllCheckBox, Translator.Translate(StringTable.GetString(32033), 62, "", ""));
                editAllCheckBox.Image = Theme == InventorTheme.Dunkel ? Resources.BearbeitenAlle_DM : Resources.BearbeitenAlle;
                IsInitialized = false;
            }
        }
        /// <summary>
        /// Each of these handlers, whatever triggers it, resyncs the check box from the document's
        /// current scope.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            SyncEditAllState();
        }
        private void OnActiveDocumentChanged(object sender, EventArgs e)
        {
            SyncEditAllState();
        }
        private void OnDocumentOpened(object sender, EventArgs e)
        {
            SyncEditAllState();
        }
        private void OnDocumentClosed(object sender, EventArgs e)
        {
            SyncEditAllState();
        }
        private void OnModelStateChanged(object sender, EventArgs e)
        {
            SyncEditAllState();
        }
        private void OnSelectSetChanged(EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            // Adapts the Inventor select-set event to the EventHandler form of OnSelectionChanged.
            AfterHostEvent(beforeOrAfter, out handlingCode, OnSelectionChanged);
        }
        /// <summary>
        /// Runs an (object, EventArgs) handler once the host's change is done (kAfter).
        /// </summary>
        private void AfterHostEvent(EventTimingEnum beforeOrAfter, out HandlingCodeEnum handlingCode, EventHandler handler)
        {
            // The event is never marked handled, and kBefore notifications do nothing.
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            if (beforeOrAfter == EventTimingEnum.kAfter)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Moves the document event handlers from the document watched so far to this one.
        /// </summary>
        private void WatchDocumentEvents(Inventor.Document document)
        {
            // Handlers are removed from the previously watched document first. After a switch only
            // the new document's events reach the form, and a repeat call with the same document
            // leaves each handler attached once.
            if (DocEvents is not null)
            {
                DocEvents.OnChangeSelectSet -= OnChangeSelectSet;
                DocEvents.OnChangeSelectSet -= OnSelectSetChanged;
                DocEvents.OnChange -= HandleDocumentChangeEvent;
            }
            DocEvents = document.DocumentEvents;
            // Two handlers share the select-set event; OnSelectSetChanged is the one that leads to
            // SyncEditAllState.
            DocEvents.OnChangeSelectSet += OnChangeSelectSet;
            DocEvents.OnChangeSelectSet += OnSelectSetChanged;
            DocEvents.OnChange += HandleDocumentChangeEvent;
        }
        /// <summary>
        /// Mirrors the document's scope into the check box, the opposite direction to
        /// OnEditAllCheckedChanged. The null check must come first because EditTargetDocument reads
        /// ActiveDocument.SelectSet.
        /// </summary>
        private void SyncEditAllState()
        {
            if (inventorApp.ActiveDocument is null || !TryGetModelStates(EditTargetDocument(), out Inventor.ModelStates modelStates))
            {
                return;
            }
            if (modelStates.MemberEditScope == MemberEditScopeEnum.kEditAllMembers)
            {
                if (!editAllCheckBox.Checked)
                {
                    // The flag is raised before Checked changes, so OnEditAllCheckedChanged
                    // returns instead of writing the scope back if it fires. The setting is saved
                    // to match the document.
                    IsInitialized = true;
                    editAllCheckBox.Checked = true;
                    Settings.Default.AlleModellzuständeBearbeiten = editAllCheckBox.Checked;
                    Settings.Default.Save();
                    ToolTip.SetToolTip(editAllCheckBox, Translator.Translate(StringTable.GetString(31983), 62, "", ""));
                    editAllCheckBox.Image = Theme == InventorTheme.Dunkel ? Resources.BearbeitenAlle_DM : Resources.BearbeitenAlle;
                    IsInitialized = false;
                }
            }
            else if (editAllCheckBox.Checked)
            {
                // Same steps for the active-member scope: uncheck, save the setting, then switch
                // the tooltip and icon.
                IsInitialized = true;
                editAllCheckBox.Checked = false;
                Settings.Default.AlleModellzuständeBearbeiten = editAllCheckBox.Checked;
                Settings.Default.Save();
                ToolTip.SetToolTip(editAllCheckBox, Translator.Translate(StringTable.GetString(31917), 61, "", ""));
                editAllCheckBox.Image = Theme == InventorTheme.Dunkel ? Resources.BearbeitenAktive_DM : Resources.BearbeitenAktive;
                IsInitialized = false;
            }
        }
        private void ExecutePropertiesCommand(object sender, EventArgs e)
        {
            // Runs the Inventor control definition whose name comes from the string table.
            inventorApp.CommandManager.ControlDefinitions[StringTable.GetString(31842)].Execute();
        }
        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only on an explicit Dispose, not from the
            // finalizer, before the base Form releases its own resources.
            if (disposing && Components is not null)
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
