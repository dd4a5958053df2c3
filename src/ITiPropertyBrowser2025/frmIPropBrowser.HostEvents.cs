/*
 * Inventor application and document events are handled here to keep the form's property grid in
 * step with the active document and selection. Most handlers react only to the after-timing call
 * and route to RefreshPropertyGrid. That method rebuilds the grid in a fixed order: title-block
 * rows, then rows for the selected occurrence, then rows from the target property sets, and then
 * styling and column sizing. Every handler returns kEventNotHandled, so Inventor's own processing
 * goes ahead. propertyGrid.Enabled acts as a shared gate: OnSelectPropertiesClicked turns it off
 * when its dialog returns No, and any refresh then returns at once. Several counters are raised by
 * the handlers and reset together in OnSelectPropertiesClicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Inventor;
using IT2023Translate;
using ITiPropertyBrowser2025.Properties;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : Form
    {
        /// <summary>
        /// Acts only on the after-timing call and only while IsInitialized is false. The grid is
        /// refreshed when exactly one item is selected and it is an occurrence or drawing view, or
        /// a component picked in the drawing browser. It is also refreshed when the selection is
        /// emptied. Any other single item, or a selection of two or more, leaves the grid as it is.
        /// </summary>
        private void OnChangeSelectSet(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            object objAssemblyOccurrenceCD = null;
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                if (!IsInitialized)
                {
                    ChangeSelectSetCount++;
                    if (inventorApp.ActiveDocument != null)
                    {
                        editAllCheckBox.Enabled = true;
                        // SelectSet is indexed from 1, so [1] is the only item when Count is 1.
                        if (inventorApp.ActiveDocument.SelectSet.Count == 1)
                        {
                            // The browser-node lookup is done before the type test, so a component
                            // picked in a drawing's model browser qualifies even when SelectSet[1]
                            // itself is of another type.
                            objAssemblyOccurrenceCD = GetSelectedComponent();
                            if (inventorApp.ActiveDocument.SelectSet[1] is ComponentOccurrence || inventorApp.ActiveDocument.SelectSet[1] is DrawingView || objAssemblyOccurrenceCD is ComponentOccurrence || objAssemblyOccurrenceCD is AssemblyComponentDefinition)
                            {
                                // Edit-all stays disabled for component and view selections; it
                                // was enabled just above for every other case.
                                editAllCheckBox.Enabled = false;
                                RefreshPropertyGrid();
                            }
                        }
                        else if (inventorApp.ActiveDocument.SelectSet.Count == 0)
                        {
                            RefreshPropertyGrid();
                        }
                    }
                }
            }

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Returns a component only for drawing documents. FindSelectedBrowserNode fills
        /// contextBrowserNode by ref from the active pane's top-level nodes. Its native object is
        /// tried as a ComponentOccurrence first and then as an AssemblyComponentDefinition.
        /// Otherwise, or if any call throws, the result is null.
        /// </summary>
        private object GetSelectedComponent()
        {
            object result = null;
            if (inventorApp.ActiveDocumentType == DocumentTypeEnum.kDrawingDocumentObject)
            {
                try
                {
                    BrowserNode contextBrowserNode = null;
                    FindSelectedBrowserNode(inventorApp.ActiveDocument.BrowserPanes.ActivePane.TopNode.BrowserNodes, ref contextBrowserNode);
                    if (contextBrowserNode != null)
                    {
                        ComponentOccurrence mcTemp = contextBrowserNode.NativeObject as ComponentOccurrence;
                        if (mcTemp != null)
                        {
                            result = mcTemp;
                        }
                        else
                        {
                            AssemblyComponentDefinition acdTemp = contextBrowserNode.NativeObject as AssemblyComponentDefinition;
                            if (acdTemp != null)
                            {
                                result = acdTemp;
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// On the before-timing call, a drawing that was being shown gives back 22 pixels to the
        /// splitter, for example 300 becomes 322. Both drawing flags are then cleared, so this
        /// shift happens once for each time the drawing is shown.
        /// </summary>
        private void OnViewActivated(Inventor.View viewObject, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            if (beforeOrAfter == EventTimingEnum.kBefore)
            {
                ActivateViewCount++;
                if (IsDrawingShown)
                {
                    MainSplitter.SplitterDistance += 22;
                }

                WasDrawingShown = false;
                IsDrawingShown = false;
            }

            handlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Ignored while a model state is being activated or when no document name is passed.
        /// Before a close, a document that has open views disables both button panels. After a
        /// close, the grid and its editors are emptied, but only once no visible document remains
        /// and the grid still has rows.
        /// </summary>
        private void OnCloseDocument(_Document document, string fullDocumentName, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            handlingCode = HandlingCodeEnum.kEventNotHandled;
            if (IsActivatingModelState)
            {
            }
            else if (fullDocumentName is null)
            {
            }
            else if (beforeOrAfter == EventTimingEnum.kBefore)
            {
                // _Document is cast to Document to reach the Views collection.
                if (((Document)document).Views.Count > 0)
                {
                    ButtonFlow.Enabled = false;
                    BottomFlow.Enabled = false;
                }
            }
            else if (beforeOrAfter == EventTimingEnum.kAfter)
            {
                CloseDocumentCount = CloseDocumentCount + 1;
                if (inventorApp.Documents.VisibleDocuments.Count == 0 && propertyGrid.Rows.Count > 0)
                {
                    propertyGrid.Rows.Clear();
                    ClearPropertyGrid();
                }
            }
        }

        /// <summary>
        /// Resets only the editing controls, the scope list and the buttons. It does not remove
        /// rows, so callers clear propertyGrid.Rows themselves before or after calling it.
        /// </summary>
        private void ClearPropertyGrid()
        {
            valueComboBox.Visible = false;
            valueTextBox.Visible = false;
            datePicker.Visible = false;
            flagCheckBox.Visible = false;
            applyButton.Visible = false;
            valueTextBox.Text = "";
            // An index of -1 leaves the combo box with no selected item.
            valueComboBox.SelectedIndex = -1;
            datePicker.Checked = false;
            ScopeComboBox.Items.Clear();
            ScopeComboBox.Enabled = false;
            editAllCheckBox.Enabled = false;
            excelButton.Enabled = false;
            propertyGrid.ClearSelection();
        }

        /// <summary>
        /// In an assembly, starting an in-place edit of a part or subassembly shows that document,
        /// with true as the second argument. Activating a sheet shows the sheet's parent drawing,
        /// with false. Other edit objects are ignored.
        /// </summary>
        private void OnEditObjectActivated(object editObject, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            if (beforeOrAfter == EventTimingEnum.kAfter)
            {
                ActivateEditObjectCount++;
                if (inventorApp.ActiveDocumentType == DocumentTypeEnum.kAssemblyDocumentObject && editObject is Document)
                {
                    NeuesDokumentAnzeigen((Document)editObject, true);
                }
                else if (editObject is Sheet)
                {
                    Sheet oSheet = (Sheet)editObject;
                    NeuesDokumentAnzeigen((Document)oSheet.Parent, false);
                }
            }

            handlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// A save changes iProperties on disk, so the grid is rebuilt once the save has finished.
        /// </summary>
        private void OnDocumentSaved(_Document DocumentObject, object Context1, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                UpdateIpropertyBrowser();
            }

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Adding a feature can change mass and size values, so the grid is rebuilt after each new
        /// feature.
        /// </summary>
        private void OnPartFeatureAdded(_Document DocumentObject, PartFeature FeatureObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                UpdateIpropertyBrowser();
            }

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Same after-timing refresh as for added features, here for an edited feature.
        /// </summary>
        private void OnPartFeatureChanged(_Document DocumentObject, PartFeature FeatureObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                UpdateIpropertyBrowser();
            }

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Parameter edits can feed property values, so the grid is rebuilt after each change.
        /// </summary>
        private void OnParameterChanged(_Document DocumentObject, Parameter ModelParameter, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                UpdateIpropertyBrowser();
            }

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        private void OnStyleChanged(_Document DocumentObject, object StyleObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                // Style changes cause a refresh only for part documents; assemblies and drawings
                // are skipped.
                if (((Document)DocumentObject).DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    UpdateIpropertyBrowser();
                }
            }

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Refreshes after an assembly occurrence changes, so rows tagged with that occurrence are
        /// rebuilt.
        /// </summary>
        private void OnOccurrenceChanged(_AssemblyDocument DocumentObject, ComponentOccurrence Occurrence, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                UpdateIpropertyBrowser();
            }

            HandlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Skipped during model-state activation, the same guard used in OnCloseDocument, so
        /// switching states does not rebuild the grid for each update.
        /// </summary>
        private void OnDocumentUpdateRequested(_Document DocumentObject, object SheetObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            HandlingCode = HandlingCodeEnum.kEventNotHandled;

            if (IsActivatingModelState)
            {
            }
            else if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                UpdateIpropertyBrowser();
            }
        }

        /// <summary>
        /// Before a drawing opens with the AutoSync setting on, a sync form is created for it and
        /// its sync button is clicked in code. After any open, the panel is enabled, the hint is
        /// hidden and the opened document is shown.
        /// </summary>
        private void OnDocumentOpened(_Document openedDocument, EventTimingEnum beforeOrAfter, NameValueMap context, out HandlingCodeEnum handlingCode)
        {
            if (beforeOrAfter == EventTimingEnum.kBefore)
            {
                if (((Document)openedDocument).DocumentType == DocumentTypeEnum.kDrawingDocumentObject && Settings.Default.AutoSync)
                {
                    var frmAddInSync = new frmIPropSync(inventorApp, false, (Document)openedDocument);
                    // The form is shown and synced only if it built any controls; otherwise it is
                    // left unused.
                    if (frmAddInSync.Controls.Count > 0)
                    {
                        frmAddInSync.Show();
                        // DoAutoSync is set before PerformClick, so it is already in place when
                        // the sync button's click handler runs.
                        frmAddInSync.DoAutoSync = true;
                        frmAddInSync.btnSync.PerformClick();
                    }
                }
            }
            else if (beforeOrAfter == EventTimingEnum.kAfter)
            {
                OpenDocumentCount++;
                MainSplitter.Panel1.Enabled = true;
                HintLabel.Visible = false;
                // The full file name is the value of the first entry in the context map, whose
                // names are indexed from 1.
                string fullDocumentName = (string)context.Value[context.Name[1]];
                try
                {
                    // If the name is not found among open documents the lookup throws and nothing
                    // is shown, because the catch is empty.
                    Document oDoc = inventorApp.Documents.ItemByName[fullDocumentName];
                    NeuesDokumentAnzeigen(oDoc, false);
                }
                catch
                {
                }
            }

            handlingCode = HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Select and view-click commands cause a refresh, and so do Save and New. Idle also
        /// refreshes, then selects the last drawing view on the active sheet. All other command
        /// names do nothing.
        /// </summary>
        private void OnCommandClicked(string commandName, NameValueMap context)
        {
            DrawingDocument oDrawingDoc = default;
            DrawingViews dView = default;

            if (commandName == "Inventor::Document::Select" || commandName == "Inventor::View::Click")
            {
                UpdateIpropertyBrowser();
                return;
            }

            else if (commandName == "Inventor::Idle")
            {
                RefreshPropertyGrid();
                oDrawingDoc = inventorApp.ActiveDocument as DrawingDocument;
                // For a non-drawing document oDrawingDoc is null, so dView is null, and null > 0
                // is false, which skips the selection.
                dView = oDrawingDoc?.ActiveSheet.DrawingViews;
                if (dView?.Count > 0)
                {
                    // DrawingViews is indexed from 1, so Count names the last view, for example
                    // dView[3] when there are three.
                    oDrawingDoc.SelectSet.Select(dView[dView.Count]);
                }

                return;
            }

            switch (commandName)
            {
                case "Inventor::Document::Save":
                case "Inventor::Document::New":
                    {
                        UpdateIpropertyBrowser();
                        break;
                    }
            }
        }

        private void ShowSyncDialog(object sender, EventArgs e)
        {
            // A sheet with no drawing views cannot be synced, so an error message is shown instead
            // of the dialog.
            if (((DrawingDocument)inventorApp.ActiveDocument).ActiveSheet.DrawingViews.Count == 0)
            {
                MessageBoxEx.Show(this, IT2023Translate.Translator.Translate("Zuerst eine 3D-Ansicht auf dem Zeichenblatt platzieren", 14, "", ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            else
            {
                // The dialog is modal. The grid is refreshed afterwards, and the user's AutoSync
                // choice is saved so that OnDocumentOpened uses it for later drawings.
                var frmAddInSync2 = new frmIPropSync(inventorApp, true, null);
                frmAddInSync2.ShowDialog();
                UpdateIpropertyBrowser();
                Settings.Default.AutoSync = frmAddInSync2.AutoSyncSelected;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Resets every event counter, then lets the user choose properties in a modal dialog. A No
        /// result disables the grid, so later refreshes do nothing until this runs again with
        /// another result.
        /// </summary>
        private void OnSelectPropertiesClicked(object sender, EventArgs e)
        {
            frmIPropsAuswählen frmIPropsAuswählen;
            object[] _obj;
            FirstCount = 0;
            ActivateDocumentCount = 0;
            ThirdCount = 0;
            CommitCount = 0;
            AbortCount = 0;
            ChangeSelectSetCount = 0;
            ActivateViewCount = 0;
            CloseDocumentCount = 0;
            ActivateEditObjectCount = 0;
            OpenDocumentCount = 0;

            frmIPropsAuswählen = new frmIPropsAuswählen(inventorApp, CaptionText);
            frmIPropsAuswählen.ShowDialog();
            if (frmIPropsAuswählen.DialogResult == DialogResult.No)
            {
                propertyGrid.Enabled = false;
                return;
            }

            propertyGrid.Enabled = true;

            // A null return list keeps the previous PropertyInfos and configuration list.
            if (!ReferenceEquals(frmIPropsAuswählen.rückgabeListe, null))
            {
                PropertyInfos = frmIPropsAuswählen.rückgabeListe;
                // The same list is given to the text box menu so that it works from the chosen
                // properties.
                valueTextBoxMenu.PropertyInfos = PropertyInfos;
                // The dialog's table entries are copied into an array sized to their count, then
                // loaded into ConfigSelector with the same item selected.
                _obj = new object[frmIPropsAuswählen.tableComboBox.Items.Count];
                frmIPropsAuswählen.tableComboBox.Items.CopyTo(_obj, 0);
                ConfigSelector.Items.Clear();
                ConfigSelector.Items.AddRange(_obj);
                ConfigSelector.SelectedIndex = frmIPropsAuswählen.tableComboBox.SelectedIndex;
            }

            // The setting picks the mass checkbox state: 1 on, 2 off, 3 the last saved state. Any
            // other value leaves the checkbox unchanged.
            switch (Settings.Default.MasseeigenschaftenInBG)
            {
                case 1:
                    {
                        massCheckBox.Checked = true;
                        break;
                    }

                case 2:
                    {
                        massCheckBox.Checked = false;
                        break;
                    }

                case 3:
                    {
                        massCheckBox.Checked = Settings.Default.MasseeigenschaftZuletztAN;
                        break;
                    }
            }

            UpdateIpropertyBrowser();
        }

        public void UpdateIpropertyBrowser()
        {
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Does nothing while the grid is disabled. Rows and editors are always cleared, and if no
        /// properties are chosen the grid stays empty. Any exception during the rebuild is shown in
        /// a message box, not thrown.
        /// </summary>
        private void RefreshPropertyGrid()
        {
            PropertySets objPropSets = null;
            if (propertyGrid.Enabled == false)
            {
                return;
            }
            else
            {
                try
                {
                    propertyGrid.Rows.Clear();
                    ClearPropertyGrid();

                    if (PropertyInfos.Count == 0)
                    {
                        return;
                    }
                    else
                    {
                        PropertyValues.Clear();
                    }

                    List<object[]> daten;
                    List<object[]> custEigenschaften;
                    if (inventorApp.ActiveDocumentType == DocumentTypeEnum.kDrawingDocumentObject)
                    {
                        // Title-block rows are added first, and only for drawings with
                        // CurrentModelRadio checked.
                        if (CurrentModelRadio.Checked)
                        {
                            foreach (var item in CollectTitleBlockRows(inventorApp.ActiveDocument))
                            {
                                _ = propertyGrid.Rows.Add(item);
                            }
                        }
                    }

                    ComponentOccurrence oContextOcc;
                    daten = GetSelectedProperties(out oContextOcc);
                    foreach (var item in daten)
                    {
                        int rowIndex = propertyGrid.Rows.Add(item);
                        // Each occurrence row carries the occurrence in its Tag, so later code can
                        // tell which component the row belongs to.
                        propertyGrid.Rows[rowIndex].Tag = oContextOcc;
                    }

                    // Custom rows are found by the translated label in the first cell. The paint
                    // button is enabled only if at least one row is not custom: 5 rows with 2
                    // custom gives true, and 0 rows gives false.
                    custEigenschaften = daten.FindAll(x => x[0].ToString().Contains(IT2023Translate.Translator.Translate("Custom Angepasst", 15, "", "")));
                    paintButton.Enabled = daten.Count > custEigenschaften.Count;

                    objPropSets = GetTargetPropertySets();
                    foreach (var item in BuildPropertyRows(objPropSets, IT2023Translate.Translator.Translate("Alle (aus Physical)", 16, "", "")))
                        propertyGrid.Rows.Add(item);
                    // The property sets used are stored on the grid's Tag for code that works on
                    // the grid later.
                    propertyGrid.Tag = objPropSets;

                    ApplyCheckedStyles();
                    ApplyCellStyles();
                    ApplyComponentStyles();
                    ApplyToolTips();
                    if (propertyGrid.Rows.Count > 0)
                    {
                        // Clears the selection DataGridView puts on the first cell, so no row
                        // looks picked.
                        propertyGrid.Rows[0].Cells[0].Selected = false;
                    }
                    ColumnsResized = true;
                    // Column 1 takes the remaining width minus 6, and 17 less when a vertical
                    // scroll bar shows. For example, width 400 with column 0 at 150 gives 244, or
                    // 227 with the scroll bar.
                    propertyGrid.Columns[1].Width = propertyGrid.Width - 6 - propertyGrid.Columns[0].Width;
                    if (HasVisibleVerticalScrollBar())
                    {
                        ColumnsResized = true;
                        propertyGrid.Columns[1].Width -= 17;
                    }

                    RefreshModelStateList();
                }
                catch (Exception ex)
                {
                    MessageBoxEx.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Returns rows only when Inventor's major version is above 25 and exactly one item is
        /// selected. That item is resolved to an occurrence from a proxy, a direct occurrence, or,
        /// in drawings, a browser-node occurrence. An assembly definition or any other item gives
        /// an empty list.
        /// </summary>
        private List<object[]> GetSelectedProperties(out ComponentOccurrence oContextOcc)
        {
            SelectSet oSelSetDoc = default;
            List<object[]> daten = new();
            oContextOcc = null;

            if (inventorApp.ActiveDocument != null)
            {
                if (inventorApp.SoftwareVersion.Major > 25)
                {
                    oSelSetDoc = inventorApp.ActiveDocument.SelectSet;

                    ComponentOccurrenceProxy cop;
                    if (oSelSetDoc.Count != 1)
                    {
                        return daten;
                    }
                    else if ((oSelSetDoc[1] is ComponentOccurrenceProxy))
                    {
                        cop = (ComponentOccurrenceProxy)oSelSetDoc[1];
                        // The proxy is replaced by the native occurrence it stands for, and that
                        // occurrence is what tags the rows.
                        oContextOcc = cop.NativeObject;
                    }
                    else
                    {
                        if (oSelSetDoc[1] is ComponentOccurrence)
                        {
                            oContextOcc = (ComponentOccurrence)oSelSetDoc[1];
                        }
                        else if (inventorApp.ActiveDocumentType == DocumentTypeEnum.kDrawingDocumentObject)
                        {
                            var oBrwsrNodeDef = GetSelectedComponent();
                            if (oBrwsrNodeDef != null)
                            {
                                if ((oBrwsrNodeDef is ComponentOccurrence))
                                {
                                    var ocoTemp = (ComponentOccurrence)oBrwsrNodeDef;
                                    oContextOcc = ocoTemp;
                                }

                                else
                                {
                                    return daten;
                                }
                            }
                            else
                            {
                                return daten;
                            }
                        }
                        else
                        {
                            return daten;
                        }
                    }

                    // If the occurrence has no readable property sets the build throws and the
                    // list stays empty, while oContextOcc stays set.
                    try
                    {
                        daten = BuildPropertyRows(oContextOcc.OccurrencePropertySets, IT2023Translate.Translator.Translate("Ausgewählte iProperty", 15, "", ""));
                    }
                    catch
                    {
                    }
                }
            }

            return daten;
        }
    }
}
