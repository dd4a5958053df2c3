/*
 * Event handlers and helpers for the property browser form, most of them acting on the running
 * Inventor application through inventorApp. They keep the inline editors aligned with the property
 * grid, switch button images by Theme and control state, persist the mass toggle, report and reset
 * event counters, and set the selection priority. The main flow copies occurrence properties:
 * LoadOccurrenceProperties fills PropertyValueGrid from PropertyInfos for one selected occurrence
 * and lets the user pick targets in a selection loop. CopyOccurrenceProperties then writes the
 * checked rows onto each target. The search dialog's last results are kept in LastSearchResults
 * between openings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Inventor;
using ITiPropertyBrowser2025.Properties;
using IT2023Translate;

namespace ITiPropertyBrowser2025
{
	public partial class frmIPropBrowser : Form
    {
		#region Methoden

		/// <summary>
		/// Moves the one visible inline editor back over the selected row after a resize, checking
		/// the combo box, then the date picker, then the text box, so only the first visible one is
		/// moved; a selectedRowIndex of -1 means no row and skips this.
		/// </summary>
		private void ResizeGridColumns(object sender, EventArgs e)
		{
			if (selectedRowIndex > -1)
			{
				if (valueComboBox.Visible)
				{
					PositionEditor(valueComboBox, propertyGrid.Rows[selectedRowIndex]);
				}
				else if (datePicker.Visible)
				{
					PositionEditor(datePicker, propertyGrid.Rows[selectedRowIndex]);
				}
				else if (valueTextBox.Visible)
				{
					PositionEditor(valueTextBox, propertyGrid.Rows[selectedRowIndex]);
				}
			}

			ColumnsResized = true;
			// Column 1 takes the remaining width, minus 6 pixels for the borders, and loses
			// another 17 pixels when HasVisibleVerticalScrollBar is true. For example, with a 400-pixel
			// grid and a 150-pixel column 0, column 1 is 244 pixels, or 227 after the deduction.
			propertyGrid.Columns[1].Width = propertyGrid.Width - 6 - propertyGrid.Columns[0].Width;
			if (HasVisibleVerticalScrollBar())
			{
				ColumnsResized = true;
				propertyGrid.Columns[1].Width -= 17;
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
		}

		/// <summary>
		/// Picks one of four images from the checked state and Theme, saves the state as
		/// MasseeigenschaftZuletztAN, and then shows the active edit document again so the property
		/// list follows the new state; with no document being edited, only the image and setting
		/// change.
		/// </summary>
		private void OnMassPropertyToggled(object sender, EventArgs e)
		{
			if (massCheckBox.Checked)
			{
				if (Theme == InventorTheme.Dunkel)
				{
					massCheckBox.Image = Resources.MasseAktiv_DM;
				}
				else
				{
					massCheckBox.Image = Resources.MasseAktiv;
				}
			}
			else if (Theme == InventorTheme.Dunkel)
			{
				massCheckBox.Image = Resources.MasseInaktiv1_DM;
			}
			else
			{
				massCheckBox.Image = Resources.MasseInaktiv1;
			}

			Settings.Default.MasseeigenschaftZuletztAN = massCheckBox.Checked;
			Settings.Default.Save();

			if (inventorApp.ActiveEditDocument != null)
			{
				NeuesDokumentAnzeigen(inventorApp.ActiveEditDocument, false);
			}
		}

		/// <summary>
		/// Builds one message from ten counters, each preceded by a label and followed by a
		/// separator string, except the last, which gets no separator. All counters are set to zero
		/// after the message call returns, so each report covers only the events since the previous
		/// one.
		/// </summary>
		private void ShowStatisticsMessage(object sender, EventArgs e)
		{
			string sMeldung = "";
			sMeldung += StringTable.GetString(31718) + FirstCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31538) + ActivateDocumentCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31600) + ThirdCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31634) + CommitCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31619) + AbortCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31560) + ChangeSelectSetCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31662) + ActivateViewCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31686) + CloseDocumentCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31519) + ActivateEditObjectCount.ToString() + StringTable.GetString(31685);
			sMeldung += StringTable.GetString(31587) + OpenDocumentCount.ToString();

			MessageBoxEx.Show(this, sMeldung, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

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
		}

		public static string GetConfigPath()
		{
			// If the environment variable is not set, GetEnvironmentVariable returns null and
			// string concatenation treats it as empty, leaving only the two fixed pieces.
			return System.Environment.GetEnvironmentVariable(StringTable.GetString(31495)) + StringTable.GetString(31484) + StringTable.GetString(31465);
		}

		/// <summary>
		/// Normalises a number string to the current culture's decimal separator by replacing one
		/// alternative separator. The alternative is chosen by comparing the culture's separator
		/// with a fixed table string. Null or empty input returns a fixed value built around the
		/// culture's separator instead of the input.
		/// </summary>
		public static string FixNumberDecimalSeparator(string number)
		{
			if (number == null || number.Length == 0)
			{
				return StringTable.GetString(31453) + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + StringTable.GetString(31453);
			}

			string sTrenner = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			string sAlt;
			if (sTrenner == StringTable.GetString(31455))
			{
				sAlt = StringTable.GetString(31441);
			}
			else
			{
				sAlt = StringTable.GetString(31455);
			}
			return number.Replace(sAlt, sTrenner);
		}

		private void componentPriorityRadio_CheckedChanged(object sender, EventArgs e)
		{
			if (componentPriorityRadio.Checked)
			{
				// Each handler acts only when its own radio button has become checked, so one
				// change sets the priority once.
				inventorApp.ActiveDocument.SelectionPriority = SelectionPriorityEnum.kComponentPriority;
			}
		}

		private void partPriorityRadio_CheckedChanged(object sender, EventArgs e)
		{
			if (partPriorityRadio.Checked)
			{
				inventorApp.ActiveDocument.SelectionPriority = SelectionPriorityEnum.kPartPriority;
			}
		}

		/// <summary>
		/// Chooses among four images from Enabled and Theme; the early returns keep the branches
		/// exclusive.
		/// </summary>
		private void UpdatePaintButtonImage(object sender, EventArgs e)
		{
			if (paintButton.Enabled)
			{
				if (Theme == InventorTheme.Dunkel)
				{
					paintButton.Image = Resources.iPropBrowserPinsel_DM;
				}
				else
				{
					paintButton.Image = Resources.iPropBrowserPinsel;
				}
				return;
			}

			if (Theme == InventorTheme.Dunkel)
			{
				paintButton.Image = Resources.iPropBrowserPinsel_Deaktiviert_DM;
				return;
			}
			paintButton.Image = Resources.iPropBrowserPinsel_Deaktiviert;
		}

		private void LoadOccurrenceProperties(object sender, EventArgs e)
		{
			Inventor.AssemblyComponentDefinition oAssCompDef;
			List<Inventor.ComponentOccurrence> colOccs;

			ComponentOccurrence oSourceOccurrence = null;
			object oSingleSelect = null;
			// Exactly one selected item is required, and it must be an occurrence or an occurrence
			// proxy; a proxy is resolved to its NativeObject. Any other selection returns before
			// the grid is touched.
			if ((inventorApp.ActiveDocument.SelectSet.Count == 1))
			{
				oSingleSelect = inventorApp.ActiveDocument.SelectSet[1];
				if (oSingleSelect is ComponentOccurrenceProxy)
				{
					oSourceOccurrence = ((ComponentOccurrenceProxy)oSingleSelect).NativeObject;
				}
				else if (oSingleSelect is ComponentOccurrence)
				{
					oSourceOccurrence = (ComponentOccurrence)oSingleSelect;
				}
				else
				{
					return;
				}
			}
			else
			{
				return;
			}

			// EditDocumentState pairs a document with a changed flag. A different active edit
			// document always counts as changed, so ConfirmDocumentEdit runs; for the same
			// document, the stored flag decides.
			bool bEditDocumentWurdeGeaendertVonZuletzt = true;
			if (EditDocumentState.Key == inventorApp.ActiveEditDocument)
			{
				bEditDocumentWurdeGeaendertVonZuletzt = EditDocumentState.Value;
			}
			if (bEditDocumentWurdeGeaendertVonZuletzt)
			{
				ConfirmDocumentEdit(inventorApp.ActiveEditDocument);
			}

			// Rows are cleared so every run rebuilds the grid from PropertyInfos.
			this.PropertyValueGrid.Rows.Clear();

			bool bBlnMasseigenschaft = true;
			int iUebertragbareZeilen = 0;
            foreach (iPropInfo item in PropertyInfos)
			{
				// A property qualifies only if it is writable and the Inventor major version is
				// above 25. Since bBlnMasseigenschaft is true here, it must also have Exemplar
				// set. Properties that do not qualify are skipped, except the row named by
				// translation key 17, which is handled as the appearance row.
				bool bUebernehmen = !item.NurLesen && inventorApp.SoftwareVersion.Major > 25 && (!bBlnMasseigenschaft || item.Exemplar);
				if (!bUebernehmen && item.iPropName != Translator.Translate(StringTable.GetString(31443), 17, "", "")) continue;

				// Each row starts as name, checked, and a placeholder value. The placeholder is
				// replaced only when the source occurrence has the named property; a failed lookup
				// leaves x null.
				object[] rowValues = { item.iPropName, true, StringTable.GetString(31439) };
				Property x = null;

				if (oSourceOccurrence.OccurrencePropertySetsEnabled)
				{
					if (oSourceOccurrence.OccurrencePropertySets != null)
					{
						if (oSourceOccurrence.OccurrencePropertySets.Count > 0)
						{
							try 
							{
								x = oSourceOccurrence.OccurrencePropertySets[StringTable.GetString(31426)][item.iPropName];
								rowValues[2] = x.Value;
							}
							catch { }
						}
					}
				}
				int iRowPos = this.PropertyValueGrid.Rows.Add(rowValues);

				// A row is transferable only if the item is not Eindeutig and a source value was
				// found (or it is the appearance row), and its name is not the one from
				// translation key 49. Other rows become unchecked, read-only and struck out, so
				// ToggleCellValue ignores them and CopyOccurrenceProperties skips them.
				bool bUebertragbar = false;
				if (!item.Eindeutig)
				{
					if (x != null || item.iPropName == Translator.Translate(StringTable.GetString(31443), 17, "", ""))
					{
						if (item.iPropName != Translator.Translate(StringTable.GetString(31387), 49, "", ""))
						{
							bUebertragbar = true;
						}
					}
				}
				if (!bUebertragbar)
				{
					this.PropertyValueGrid.Rows[iRowPos].Cells[1].Value = false;
                    this.PropertyValueGrid.Rows[iRowPos].ReadOnly = true;
                    this.PropertyValueGrid.Rows[iRowPos].DefaultCellStyle = new DataGridViewCellStyle();
                    this.PropertyValueGrid.Rows[iRowPos].DefaultCellStyle.Font = new System.Drawing.Font(this.PropertyValueGrid.Font, FontStyle.Strikeout);
					continue;
				}

				iUebertragbareZeilen = iUebertragbareZeilen + 1;

				// Hier nun von Occurrencen die Farbe holen
				if (item.iPropName == Translator.Translate(StringTable.GetString(31443), 17, "", ""))
				{
					// The appearance cell shows a part-appearance label when the source uses
					// kPartAppearance, and otherwise the appearance display name with a suffix.
					if (oSourceOccurrence.AppearanceSourceType == AppearanceSourceTypeEnum.kPartAppearance)
					{
						this.PropertyValueGrid.Rows[iRowPos].Cells[2].Value = Translator.Translate(StringTable.GetString(31369), 50, "", "") + StringTable.GetString(31365) + oSourceOccurrence.Appearance.DisplayName + StringTable.GetString(31366);
					}
					else
					{
						this.PropertyValueGrid.Rows[iRowPos].Cells[2].Value = oSourceOccurrence.Appearance.DisplayName + StringTable.GetString(31352) + Translator.Translate(StringTable.GetString(31354), 19, "", "");
					}
				}
			}

			this.OptionsLabel.Text = Translator.Translate(StringTable.GetString(31340), 51, "", "") + StringTable.GetString(31352) + oSourceOccurrence.Name;
			// The loading panel covers the form, and DoEvents lets it paint before the selection
			// loop below takes control.
			this.LoadingPanel.Dock = DockStyle.Fill;
			this.LoadingPanel.Visible = true;
			System.Windows.Forms.Application.DoEvents();

			// With no transferable rows, only an information message is shown and no target
			// selection starts.
			if (iUebertragbareZeilen == 0)
			{
				MessageBox.Show(this, Translator.Translate(StringTable.GetString(31332), 52, "", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// IsInitialized stays true for the whole selection and copy, and is reset further
				// down on every path.
				frmIPropBrowser.IsInitialized = true;

				try
				{
					List<SelectionFilterEnum> oFilter = new List<SelectionFilterEnum>() { SelectionFilterEnum.kAssemblyOccurrenceFilter };

					// The cast requires an assembly as the active document; any other document
					// type throws, and the catch below shows the message.
					oAssCompDef = ((AssemblyDocument)inventorApp.ActiveDocument).ComponentDefinition;
					colOccs = new List<Inventor.ComponentOccurrence>();
					ActiveHighlights = inventorApp.ActiveDocument.CreateHighlightSet();
					ActiveHighlights.Color = InventorColorExtensions.CreateColorFromRGBO(inventorApp.TransientObjects, InventorColorExtensions.ColorRGBO.Rot);

					if (SelectTool == null)
					{
						// SelectTool is created once and reused by later calls.
						SelectTool = new cSelect(inventorApp);
					}

					// The active view's window is brought to the foreground so the picks happen in
					// the graphics view.
					SetForegroundWindow((IntPtr)inventorApp.ActiveView.HWND);

					// Each pass adds newly picked occurrences, skipping duplicates through
					// Contains. Cancel clears what was collected and the highlights but does not
					// end the loop by itself; a null or empty result ends it, otherwise it repeats
					// until ButtonWeiterGeklickt is set.
					do
					{
						ObjectsEnumerator colItems = SelectTool.DoSelection(oFilter, false, true, true, StringTable.GetString(31285), StringTable.GetString(31254), oAssCompDef.ActiveOccurrence, out bool bGesamtesubs);
						if (SelectTool.ButtonAbbrechenGeklickt)
						{
							colOccs.Clear();
							ActiveHighlights.Clear();
						}

						if (colItems == null)
						{
							break;
						}

						if (colItems.Count == 0)
						{
							break;
						}

						foreach (object item in colItems)
						{
							if (item is ComponentOccurrence)
							{
								if (!colOccs.Contains((ComponentOccurrence)item))
								{
									colOccs.Add((ComponentOccurrence)item);
								}
							}
						}
					} while (!SelectTool.ButtonWeiterGeklickt);

					if (colOccs.Count > 0)
					{
						// The source occurrence is compared with each target and skipped, so it is
						// never copied onto itself.
						foreach (ComponentOccurrence item in colOccs)
						{
							if (item != oSourceOccurrence)
							{
								CopyOccurrenceProperties(item, oSourceOccurrence);
							}
						}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Cleanup for both branches: hide the panel, clear highlights, reset IsInitialized,
			// and reselect the original occurrence unless a drawing is active.
			this.LoadingPanel.Visible = false;
			if (ActiveHighlights != null)
			{
				ActiveHighlights.Clear();
			}
			frmIPropBrowser.IsInitialized = false;

			if (oSingleSelect != null)
			{
				if (inventorApp.ActiveDocumentType != DocumentTypeEnum.kDrawingDocumentObject)
				{
					inventorApp.ActiveDocument.SelectSet.Select(oSingleSelect);
				}
			}
		}

		private void ToggleCellValue(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewRow senderRow = this.PropertyValueGrid.Rows[e.RowIndex];
			if (!senderRow.ReadOnly && e.ColumnIndex == 1)
			{
				// Flips the check box (column 1) on any non-read-only row.
				senderRow.Cells[e.ColumnIndex].Value = !(bool)this.PropertyValueGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			}
		}

        /// <summary>
        /// Copies each checked grid row from oSourceOccurrence onto oTargetOccurrence. Appearance is either assigned from
        /// the active appearance library or switched to the source type kPartAppearance. Other properties
        /// are overwritten if they exist and added otherwise.
        /// </summary>
        private void CopyOccurrenceProperties(ComponentOccurrence oTargetOccurrence, ComponentOccurrence oSourceOccurrence)
		{
			AssetLibrary assLib = null;

			if (oTargetOccurrence != null)
			{
				// Occurrence will be the object that needs to have properties changed
				ComponentOccurrence oThisOcc;
				// A proxy target is resolved to its native occurrence so the changes are made on
				// that object.
				if (oTargetOccurrence is ComponentOccurrenceProxy)
				{
					oThisOcc = ((ComponentOccurrenceProxy)oTargetOccurrence).NativeObject;
				}
				else if (oTargetOccurrence != null)
				{
					oThisOcc = oTargetOccurrence;
				}
				else
				{
					return;
				}

				try
				{
					foreach (DataGridViewRow row in this.PropertyValueGrid.Rows)
					{
						// Only checked rows are copied; LoadOccurrenceProperties always stores a
						// bool in column 1, which this cast relies on.
						if ((bool)(row.Cells[1].Value))
						{
							string sPropertyName = (string)row.Cells[0].Value;
							if (!(oThisOcc.OccurrencePropertySetsEnabled))
							{
								oThisOcc.OccurrencePropertySetsEnabled = true;
							}

							PropertySet oaltPropSets;
							string sKeyName1 = (string)row.Cells[0].Value;
							if (sKeyName1 == Translator.Translate(StringTable.GetString(32253), 17, "", ""))
							{
								// An override appearance is assigned by name from the active
								// appearance library and the row ends there. Otherwise the target
								// is switched to the part's own appearance.
								if (oSourceOccurrence.AppearanceSourceType == AppearanceSourceTypeEnum.kOverrideAppearance)
								{
									assLib = inventorApp.ActiveAppearanceLibrary;

									AssetManager.SetAppearance(oSourceOccurrence.Appearance.Name, oThisOcc, assLib, null);
									continue;
								}
								oThisOcc.AppearanceSourceType = AppearanceSourceTypeEnum.kPartAppearance;
							}
							else
							{
								Property oPropInfo = null;
								try
								{
									// A property missing on the source leaves oPropInfo null, and
									// the row is then skipped without a message.
									oPropInfo = oSourceOccurrence.OccurrencePropertySets[StringTable.GetString(32233)][sPropertyName];
								}
								catch { }
								if (oPropInfo != null)
								{
									oaltPropSets = null;
									try
									{
										if (!oThisOcc.OccurrencePropertySetsEnabled)
										{
											oThisOcc.OccurrencePropertySetsEnabled = true;
										}
									}
									catch { }

									try
									{
										// When the target reports no property sets, the flag is
										// switched off and on before the set is looked up; any
										// failure leaves oaltPropSets null and the row is skipped.
										if (oThisOcc.OccurrencePropertySets.Count == 0)
										{
											oThisOcc.OccurrencePropertySetsEnabled = false;
											oThisOcc.OccurrencePropertySetsEnabled = true;
										}
										oaltPropSets = oThisOcc.OccurrencePropertySets[StringTable.GetString(32233)];
									}
									catch { }

									if (oaltPropSets != null)
									{
										try
										{
											// An existing property is overwritten. If that throws,
											// the value is added under the source name. If adding
											// fails too, an error is shown and the method returns,
											// so this target's remaining rows are not copied,
											// while the caller continues with the next target.
											oaltPropSets[sKeyName1].Value = oPropInfo.Value;
										}
										catch
										{
											try
											{
												oaltPropSets.Add(oPropInfo.Value, oPropInfo.Name, System.Type.Missing);
											}
											catch
											{
												MessageBox.Show(this, Translator.Translate(StringTable.GetString(32206), 54, "", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
												return;
											}
										}
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any other error stops copying to this target after the message; the caller
					// still goes on to the remaining targets.
					MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void ExecuteCommand(object sender, EventArgs e)
		{
			inventorApp.CommandManager.ControlDefinitions[StringTable.GetString(32143)].Execute();
		}

		/// <summary>
		/// Opens the search dialog without blocking. It receives the previous LastSearchResults,
		/// and OnSearchClosing reads them back, so a selection survives between openings.
		/// </summary>
		private void OpenSearchDialog(object sender, EventArgs e)
		{
			frmSuchen oSuchen = new frmSuchen(inventorApp, CaptionText, ConfigSelector.SelectedItem.ToString());
			oSuchen.FormClosing += new FormClosingEventHandler(OnSearchClosing);
			oSuchen.LetzterAuswahlsatz = LastSearchResults;
			oSuchen.Show(System.Windows.Forms.Control.FromHandle((IntPtr)inventorApp.MainFrameHWND));
		}

		private void OnSearchClosing(object sender, FormClosingEventArgs e)
		{
			LastSearchResults = ((frmSuchen)sender).LetzterAuswahlsatz;
		}

		private void OnRefreshClicked(object sender, EventArgs e)
		{
			FillUserParametersList();
		}

		/// <summary>
		/// Reads the listed properties of the shown document into the grid again.
		/// </summary>
		private void FillUserParametersList()
		{
			RefreshPropertyGrid();
		}

		/// <summary>
		/// Returns the model states of a part or assembly document. A null document or any other
		/// type, drawings included, leaves ModelStatesRef null and returns false.
		/// </summary>
		private bool TryGetModelStates(Document oDoc, out ModelStates ModelStatesRef)
		{
			PartComponentDefinition oPartCompDef;
			Inventor.AssemblyComponentDefinition oAssCompDef;

			ModelStatesRef = null;

			if (oDoc == null)
			{
				return false;
			}

			if (oDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
			{
				oPartCompDef = ((PartDocument)oDoc).ComponentDefinition;
				ModelStatesRef = oPartCompDef.ModelStates;
			}
			else if (oDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
			{
				oAssCompDef = ((AssemblyDocument)oDoc).ComponentDefinition;
				ModelStatesRef = oAssCompDef.ModelStates;
			}

			return ModelStatesRef != null;
		}

		#endregion
	}
}
