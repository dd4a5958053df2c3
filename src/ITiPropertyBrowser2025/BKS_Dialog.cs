/*
 * Provides a WinForms panel for Inventor assemblies that moves and rotates component occurrences.
 * The constructor takes the current selection, fills the X/Y/Z fields with the shared position
 * (scaled by 10) where all occurrences agree, and any edit of those fields writes that position to
 * every selected occurrence. The rotation rows turn each selected occurrence in place about an
 * assembly axis by the typed angle in degrees, or reset its orientation. The align and pick
 * buttons need exactly one selected occurrence as the reference; the user then picks other
 * occurrences in the view, which are aligned to it on one axis, given its whole transform, or
 * rotated. Every move ungrounds the occurrence and everything linked to it by constraints, applies
 * the transform with SetTransformWithoutConstraints, restores the grounded flags from paired lists
 * and then reselects the original selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
	public class BKS_Dialog : UserControl
	{
		private readonly Inventor.Application application;
		/// <summary>
		/// The caller's list, held by reference and not copied; it is the reference set for picks
		/// and the target set for the position fields and rotation buttons.
		/// </summary>
		private readonly List<Inventor.ComponentOccurrence> selectedOccs;
		/// <summary>
		/// Holds the same occurrences as selectedOccs, in the same order; ShowSelection puts them
		/// back into the document's SelectSet after picking has changed it.
		/// </summary>
		private readonly List<Inventor.ComponentOccurrence> occsToSelect = new List<Inventor.ComponentOccurrence>();
		/// <summary>
		/// Created on the first pick and reused for later picks.
		/// </summary>
		private cSelect selector;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel;
		private Button btn_AlignZ;
		private Button btn_AlignY;
		private Label lab_Verschiebung;
		private Label lab_X;
		private Label lab_Y;
		private Label lab_Z;
		private Label lab_DrehungX;
		private TextBox txt_X;
		private Button btn_VL_x;
		private Button btn_MinusX;
		private Button btn_PlusX;
		private Button btn_AlignAll;
		private Button btn_AlignX;
		private Label lab_DrehungZ;
		private ExtendedNumericUpDown num_X;
		private ExtendedNumericUpDown num_Y;
		private ExtendedNumericUpDown num_Z;
		private Label lab_DrehungY;
		private Button btn_DAuswahl_Y;
		private Button btn_DAuswahl_Z;
		private FlowLayoutPanel flowLayoutPanelCopy_X;
		private FlowLayoutPanel flowLayoutPanelCopyZ;
		private Button btn_PlusZ;
		private TextBox txt_Z;
		private Button btn_MinusZ;
		private Button btn_VL_z;
		private FlowLayoutPanel flowLayoutPanelCopy_Y;
		private Button btn_PlusY;
		private TextBox txt_Y;
		private Button btn_MinusY;
		private Button btn_VL_y;
		private Button btn_DAuswahl_X;
		private ToolTip toolTip;

		/// <summary>
		/// Native calls that hand keyboard focus to the Inventor view window before an interactive
		/// pick.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SetForegroundWindow")]
		internal static extern System.IntPtr SetForegroundWindow(System.IntPtr hwnd);
		
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SetFocus")]
		internal static extern System.IntPtr SetFocus(System.IntPtr hwnd);

		/// <summary>
		/// Wires every control to its handler, then fills the position fields. Each coordinate is
		/// multiplied by 10 and rounded to one decimal; X = 1.234 becomes 12.34 and shows as 12.3.
		/// With an empty selection all fields keep the empty text set in InitializeComponent.
		/// </summary>
		public BKS_Dialog(Inventor.Application app, List<Inventor.ComponentOccurrence> occsSelected)
		{
			application = app;
			selectedOccs = occsSelected;
			InitializeComponent();
			btn_AlignAll.Click += new EventHandler(btn_AlignAll_Click);
			num_X.EnterPressed += new EventHandler(num_EnterPressed);
			num_X.ValueChanged += new EventHandler(num_ValueChanged);
			btn_AlignX.Click += new EventHandler(btn_Align_Click);
			num_Y.EnterPressed += new EventHandler(num_EnterPressed);
			num_Y.ValueChanged += new EventHandler(num_ValueChanged);
			btn_AlignY.Click += new EventHandler(btn_Align_Click);
			num_Z.EnterPressed += new EventHandler(num_EnterPressed);
			num_Z.ValueChanged += new EventHandler(num_ValueChanged);
			btn_AlignZ.Click += new EventHandler(btn_Align_Click);
			btn_PlusX.Click += new EventHandler(btn_Plus_Click);
			txt_X.KeyPress += new KeyPressEventHandler(txt_KeyPress);
			txt_X.KeyDown += new KeyEventHandler(txt_KeyDown);
			btn_MinusX.Click += new EventHandler(btn_Minus_Click);
			btn_VL_x.Click += new EventHandler(btn_VL_Click);
			btn_DAuswahl_X.Click += new EventHandler(btn_DAuswahl_Click);
			btn_PlusY.Click += new EventHandler(btn_Plus_Click);
			txt_Y.KeyPress += new KeyPressEventHandler(txt_KeyPress);
			txt_Y.KeyDown += new KeyEventHandler(txt_KeyDown);
			btn_MinusY.Click += new EventHandler(btn_Minus_Click);
			btn_VL_y.Click += new EventHandler(btn_VL_Click);
			btn_DAuswahl_Y.Click += new EventHandler(btn_DAuswahl_Click);
			btn_PlusZ.Click += new EventHandler(btn_Plus_Click);
			txt_Z.KeyPress += new KeyPressEventHandler(txt_KeyPress);
			txt_Z.KeyDown += new KeyEventHandler(txt_KeyDown);
			btn_MinusZ.Click += new EventHandler(btn_Minus_Click);
			btn_VL_z.Click += new EventHandler(btn_VL_Click);
			btn_DAuswahl_Z.Click += new EventHandler(btn_DAuswahl_Click);
			if (selectedOccs.Count > 0)
			{
				bool xEquals = true;
				bool yEquals = true;
				bool zEquals = true;
				double x;
				double y;
				double z;
				if (selectedOccs.Count == 1)
				{
					occsToSelect.Add(selectedOccs[0]);
					Inventor.Vector translation = selectedOccs[0].Transformation.Translation;
					x = translation.X;
					y = translation.Y;
					z = translation.Z;
				}
				else
				{
					this.occsToSelect.Add(selectedOccs[0]);
					Inventor.Vector translation = selectedOccs[0].Transformation.Translation;
					x = translation.X;
					y = translation.Y;
					z = translation.Z;
					for (int i = 1; i < selectedOccs.Count; i++)
					{
						occsToSelect.Add(selectedOccs[i]);
						// Each later occurrence is compared with the first. For example, X values
						// 1.0 and 1.0005 differ by 0.0005 and count as equal, so the field shows
						// 10, while 1.0 and 1.002 leave it empty.
						translation = selectedOccs[i].Transformation.Translation;
						// Coordinates within 0.00099 of the first occurrence count as equal. A
						// field that differs for any occurrence keeps its empty text.
						if (Math.Abs(x - translation.X) > 0.00099)
						{
							xEquals = false;
						}
						if (Math.Abs(y - translation.Y) > 0.00099)
						{
							yEquals = false;
						}
						if (Math.Abs(z - translation.Z) > 0.00099)
						{
							zEquals = false;
						}
					}
				}
				num_X.Tag = selectedOccs;
				num_X.Digits = 1;
				if (xEquals)
				{
					num_X.Value = Math.Round(x * 10.0, 1).ToString();
				}
				num_Y.Tag = selectedOccs;
				num_Y.Digits = 1;
				if (yEquals)
				{
					num_Y.Value = Math.Round(y * 10.0, 1).ToString();
				}
				num_Z.Tag = selectedOccs;
				num_Z.Digits = 1;
				if (zEquals)
				{
					num_Z.Value = Math.Round(z * 10.0, 1).ToString();
				}
			}
		}

		void btn_AlignAll_Click(object sender, EventArgs e)
		{
			Verschiebung(AlignmentAction.ResetPosition);
		}

		void btn_Align_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			if (button == btn_AlignX)
			{
				Verschiebung(AlignmentAction.AlignX);
			}
			else if (button == btn_AlignY)
			{
				Verschiebung(AlignmentAction.AlignY);
			}
			else if (button == btn_AlignZ)
			{
				Verschiebung(AlignmentAction.AlignZ);
			}
		}

		void btn_DAuswahl_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			if (button == btn_DAuswahl_X)
			{
				Drehung(Axis.X);
			}
			else if (button == btn_DAuswahl_Y)
			{
				Drehung(Axis.Y);
			}
			else if (button == btn_DAuswahl_Z)
			{
				Drehung(Axis.Z);
			}
		}

		/// <summary>
		/// Lets the user pick occurrences and aligns each to the single selected occurrence by the
		/// given action. It does nothing unless exactly one occurrence is selected, and it casts
		/// the active document to an assembly, so it needs an assembly to be active.
		/// </summary>
		void Verschiebung(AlignmentAction action)
		{
			if (selectedOccs.Count != 1)
			{
				return;
			}
			Inventor.AssemblyDocument doc = (Inventor.AssemblyDocument)application.ActiveDocument;
			Inventor.AssemblyComponentDefinition definition = doc.ComponentDefinition;
			List<Inventor.SelectionFilterEnum> filters = new List<Inventor.SelectionFilterEnum>() { Inventor.SelectionFilterEnum.kAllEntitiesFilter };
			if (selector == null)
			{
				selector = new cSelect(application);
			}
			else
			{
				// An existing selector is reused after the shared static cSelect.bStillSelecting
				// flag is cleared.
				cSelect.bStillSelecting = false;
			}
			// The panel is disabled while picking and focus is moved to the Inventor view so that
			// the picks go to the model instead of the panel.
			Enabled = false;
			// multiSelect is passed to DoSelection and also ends the do-while, so one selection
			// round is made.
			bool multiSelect = true;
			SetForegroundWindow((IntPtr)application.ActiveView.HWND);
			SetFocus((IntPtr)application.ActiveView.HWND);
			do
			{
				bool aborted;
				Inventor.ObjectsEnumerator selection = selector.DoSelection(filters, multiSelect, false, false, "", "", definition.ActiveOccurrence, out aborted);
				// An empty pick leaves the loop, and the panel is still re-enabled below.
				if (selection.Count == 0)
				{
					break;
				}
				// The reference transform is read once per round, before any picked occurrence is
				// moved.
				Inventor.Matrix reference = selectedOccs[0].Transformation;
				Inventor.Vector referenceTranslation = reference.Translation;
				foreach (object item in selection)
				{
					Inventor.ComponentOccurrence occ = item as Inventor.ComponentOccurrence;
					// Non-occurrence picks and the reference itself are skipped.
					if (occ == null || occ == selectedOccs[0])
					{
						continue;
					}
					// An occurrence held by constraints or joints needs confirmation. Cancel stops
					// handling the rest of this pick, but occurrences already moved stay moved.
					if ((occ.Constraints.Count > 0 || occ.Joints.Count > 0) && MessageBox.Show(Control.FromHandle((IntPtr)application.MainFrameHWND), StringTable.GetString(8460) + occ.Name + StringTable.GetString(11221), StringTable.GetString(11166), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
					{
						break;
					}
					List<Inventor.ComponentOccurrence> occs;
					bool[] bools;
					UngroundLinkedOccs(occ, out occs, out bools);
					Inventor.Matrix matrix = occ.Transformation;
					// The translation is copied so that changing one component does not alter the
					// vector read from the occurrence.
					Inventor.Vector translation = matrix.Translation.Copy();
					switch (action)
					{
					case AlignmentAction.AlignX:
						translation.X = referenceTranslation.X;
						matrix.SetTranslation(translation, false);
						break;
					case AlignmentAction.AlignY:
						translation.Y = referenceTranslation.Y;
						matrix.SetTranslation(translation, false);
						break;
					case AlignmentAction.AlignZ:
						translation.Z = referenceTranslation.Z;
						matrix.SetTranslation(translation, false);
						break;
					case AlignmentAction.ResetPosition:
						// ResetPosition gives the picked occurrence the reference's full matrix,
						// so it takes both the position and the orientation of the reference.
						matrix = reference;
						break;
					}
					occ.SetTransformWithoutConstraints(matrix);
					RestoreGrounded(occs, bools);
				}
			}
			while (!multiSelect);
			// Runs on every exit from the loop, so the panel is re-enabled, the document updated
			// and the original selection restored.
			Enabled = true;
			doc.Update();
			ShowSelection();
		}

		/// <summary>
		/// Same pick flow as Verschiebung, but each picked occurrence, not the reference, is
		/// rotated about the given axis by the angle typed in that axis's text box.
		/// </summary>
		void Drehung(Axis axis)
		{
			if (selectedOccs.Count != 1)
			{
				return;
			}
			Inventor.AssemblyDocument doc = (Inventor.AssemblyDocument)application.ActiveDocument;
			Inventor.AssemblyComponentDefinition definition = doc.ComponentDefinition;
			List<Inventor.SelectionFilterEnum> filters = new List<Inventor.SelectionFilterEnum>() { Inventor.SelectionFilterEnum.kAllEntitiesFilter };
			if (selector == null)
			{
				selector = new cSelect(application);
			}
			else
			{
				cSelect.bStillSelecting = false;
			}
			Enabled = false;
			bool multiSelect = true;
			SetForegroundWindow((IntPtr)application.ActiveView.HWND);
			SetFocus((IntPtr)application.ActiveView.HWND);
			do
			{
				bool aborted;
				Inventor.ObjectsEnumerator selection = selector.DoSelection(filters, multiSelect, false, false, "", "", definition.ActiveOccurrence, out aborted);
				if (selection.Count == 0)
				{
					break;
				}
				foreach (object item in selection)
				{
					Inventor.ComponentOccurrence occ = item as Inventor.ComponentOccurrence;
					if (occ == null || occ == selectedOccs[0])
					{
						continue;
					}
					if ((occ.Constraints.Count > 0 || occ.Joints.Count > 0) && MessageBox.Show(Control.FromHandle((IntPtr)application.MainFrameHWND), StringTable.GetString(11084) + occ.Name + StringTable.GetString(11754), StringTable.GetString(11625), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
					{
						break;
					}
					double value;
					if (axis == Axis.X)
					{
						// If the text does not parse, that occurrence is skipped without any
						// message.
						if (double.TryParse(txt_X.Text, out value))
						{
							RotateOccurrence(occ, value, Axis.X);
						}
					}
					else if (axis == Axis.Y)
					{
						if (double.TryParse(txt_Y.Text, out value))
						{
							RotateOccurrence(occ, value, Axis.Y);
						}
					}
					else if (axis == Axis.Z)
					{
						if (double.TryParse(txt_Z.Text, out value))
						{
							RotateOccurrence(occ, value, Axis.Z);
						}
					}
				}
			}
			while (!multiSelect);
			Enabled = true;
			doc.Update();
			ShowSelection();
		}

		private void num_EnterPressed(object sender, EventArgs e)
		{
			ApplyPosition();
		}

		private void num_ValueChanged(object sender, EventArgs e)
		{
			ApplyPosition();
		}

		/// <summary>
		/// Shared by the Enter and value-changed handlers of all three fields. All three values
		/// must parse; if one field is empty, for example because the selected occurrences differed
		/// on that axis, nothing is moved. With several occurrences selected, each gets the same
		/// position.
		/// </summary>
		void ApplyPosition()
		{
			double x;
			if (double.TryParse(num_X.Value, out x))
			{
				double y;
				if (double.TryParse(num_Y.Value, out y))
				{
					double z;
					if (double.TryParse(num_Z.Value, out z))
					{
						foreach (Inventor.ComponentOccurrence occ in selectedOccs)
						{
							ApplyPosition(occ, x, y, z);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads an occurrence's raw translation, without the factor of 10 the fields use.
		/// </summary>
		void Abfrage(Inventor.ComponentOccurrence occ, out double x, out double y, out double z)
		{
			Inventor.Vector translation = occ.Transformation.Translation;
			x = translation.X;
			y = translation.Y;
			z = translation.Z;
		}

		/// <summary>
		/// Reverses the constructor's scaling, so 12.3 in a field becomes 1.23 in the model, and
		/// keeps the rotation part of the matrix. Exceptions are swallowed, so RestoreGrounded and
		/// ShowSelection run even when the move fails.
		/// </summary>
		void ApplyPosition(Inventor.ComponentOccurrence occ, double x, double y, double z)
		{
			Inventor.Matrix matrix = occ.Transformation;
			Inventor.Vector translation = matrix.Translation;
			List<Inventor.ComponentOccurrence> occs;
			bool[] bools;
			UngroundLinkedOccs(occ, out occs, out bools);
			try
			{
				translation.X = x / 10.0;
				translation.Y = y / 10.0;
				translation.Z = z / 10.0;
				matrix.SetTranslation(translation, false);
				occ.SetTransformWithoutConstraints(matrix);
				occ.Grounded = true;
				application.ActiveDocument.Update();
			}
			catch (Exception)
			{
			}
			RestoreGrounded(occs, bools);
			ShowSelection();
		}

		/// <summary>
		/// Rotates every selected occurrence by the positive typed angle. Unparsable text does
		/// nothing.
		/// </summary>
		private void btn_Plus_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			if (button == btn_PlusX)
			{
				double value;
				if (double.TryParse(txt_X.Text, out value))
				{
					Rotate(value, Axis.X);
				}
			}
			else if (button == btn_PlusY)
			{
				double value;
				if (double.TryParse(txt_Y.Text, out value))
				{
					Rotate(value, Axis.Y);
				}
			}
			else if (button == btn_PlusZ)
			{
				double value;
				if (double.TryParse(txt_Z.Text, out value))
				{
					Rotate(value, Axis.Z);
				}
			}
		}

		/// <summary>
		/// Restricts input to digits, control keys and a single comma. Enter applies the value, the
		/// same as the plus button.
		/// </summary>
		void txt_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Every key is rejected unless a branch below accepts it, so letters, dots and other
			// symbols never reach the box.
			e.Handled = true;
			TextBox textBox = sender as TextBox;
			if (char.IsControl(e.KeyChar))
			{
				e.Handled = false;
				// Enter rotates in the same direction as the plus button.
				if (e.KeyChar == '\r')
				{
					double value;
					if (textBox == txt_X && double.TryParse(txt_X.Text, out value))
					{
						Rotate(value, Axis.X);
					}
					else if (textBox == txt_Y && double.TryParse(txt_Y.Text, out value))
					{
						Rotate(value, Axis.Y);
					}
					else if (textBox == txt_Z && double.TryParse(txt_Z.Text, out value))
					{
						Rotate(value, Axis.Z);
					}
				}
			}
			else if (char.IsDigit(e.KeyChar))
			{
				e.Handled = false;
			}
			else if (e.KeyChar == ',')
			{
				// Only one comma is allowed, but the check looks at the whole text, so a comma
				// inside the selected text still blocks a new one.
				if (textBox.Text.IndexOf(',') == -1)
				{
					e.Handled = false;
				}
			}
			else if (e.KeyChar == '-')
			{
				// Minus is never inserted directly. The selected text is removed first, and only
				// if no '-' remains is the StringTable entry 11275 prefixed, with the caret placed
				// after its first character.
				e.Handled = true;
				textBox.Text = textBox.Text.Substring(0, textBox.SelectionStart) + textBox.Text.Substring(textBox.SelectionStart + textBox.SelectionLength);
				if (textBox.Text.IndexOf('-') == -1)
				{
					textBox.Text = StringTable.GetString(11275) + textBox.Text;
					textBox.SelectionStart = 1;
				}
			}
		}

		private void txt_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Same as the plus button but with the angle negated, so 15 typed rotates by -15 degrees.
		/// </summary>
		private void btn_Minus_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			if (button == btn_MinusX)
			{
				double value;
				if (double.TryParse(txt_X.Text, out value))
				{
					Rotate(-value, Axis.X);
				}
			}
			else if (button == btn_MinusY)
			{
				double value;
				if (double.TryParse(txt_Y.Text, out value))
				{
					Rotate(-value, Axis.Y);
				}
			}
			else if (button == btn_MinusZ)
			{
				double value;
				if (double.TryParse(txt_Z.Text, out value))
				{
					Rotate(-value, Axis.Z);
				}
			}
		}

		/// <summary>
		/// An angle of 0 makes RotateOccurrence replace the orientation with the identity. The X, Y
		/// and Z buttons therefore all give the same result: each selected occurrence is aligned to
		/// the assembly axes and keeps its position.
		/// </summary>
		private void btn_VL_Click(object sender, EventArgs e)
		{
			Button button = sender as Button;
			if (button == btn_VL_x)
			{
				Rotate(0.0, Axis.X);
			}
			else if (button == btn_VL_y)
			{
				Rotate(0.0, Axis.Y);
			}
			else if (button == btn_VL_z)
			{
				Rotate(0.0, Axis.Z);
			}
		}

		/// <summary>
		/// With no occurrence given, the angle is applied to each selected occurrence in turn, and
		/// each call reselects and updates separately.
		/// </summary>
		void Rotate(double angle, Axis axis, Inventor.ComponentOccurrence occ = null)
		{
			if (occ != null)
			{
				RotateOccurrence(occ, angle, axis);
				return;
			}
			foreach (Inventor.ComponentOccurrence occ2 in selectedOccs)
			{
				RotateOccurrence(occ2, angle, axis);
			}
		}

		/// <summary>
		/// Rotates one occurrence by angle degrees about the given assembly axis while keeping its
		/// position. The rotation is premultiplied, so it acts in assembly coordinates about the
		/// origin, and the original translation is then written back so the part turns in place.
		/// Any failure is swallowed so that the grounded states are still restored.
		/// </summary>
		void RotateOccurrence(Inventor.ComponentOccurrence occ, double angle, Axis axis)
		{
			Inventor.Matrix matrix = occ.Transformation;
			Inventor.Vector translation = matrix.Translation;
			List<Inventor.ComponentOccurrence> occs;
			bool[] bools;
			UngroundLinkedOccs(occ, out occs, out bools);
			try
			{
				// CreateMatrix returns an identity matrix. It is filled as a rotation only when
				// the angle is not near zero.
				Inventor.Matrix rotation = application.TransientGeometry.CreateMatrix();
				// Angles up to 0.0001 in magnitude count as zero, so a typed 0.00005 resets the
				// orientation instead of rotating.
				if (Math.Abs(angle) > 0.0001)
				{
					switch (axis)
					{
					// Standard right-handed rotation about X; the angle is converted from degrees
					// to radians for each cell.
					case Axis.X:
						rotation.set_Cell(1, 1, 1.0);
						rotation.set_Cell(1, 2, 0.0);
						rotation.set_Cell(1, 3, 0.0);
						rotation.set_Cell(2, 1, 0.0);
						rotation.set_Cell(2, 2, global::System.Math.Cos(angle * System.Math.PI / 180.0));
						rotation.set_Cell(2, 3, 0.0 - global::System.Math.Sin(angle * System.Math.PI / 180.0));
						rotation.set_Cell(3, 1, 0.0);
						rotation.set_Cell(3, 2, global::System.Math.Sin(angle * System.Math.PI / 180.0));
						rotation.set_Cell(3, 3, global::System.Math.Cos(angle * System.Math.PI / 180.0));
						break;
					// Rotation about Y: the sine signs sit in cells (1,3) and (3,1), the reverse
					// of the X and Z layouts.
					case Axis.Y:
						rotation.set_Cell(1, 1, global::System.Math.Cos(angle * System.Math.PI / 180.0));
						rotation.set_Cell(1, 2, 0.0);
						rotation.set_Cell(1, 3, global::System.Math.Sin(angle * System.Math.PI / 180.0));
						rotation.set_Cell(2, 1, 0.0);
						rotation.set_Cell(2, 2, 1.0);
						rotation.set_Cell(2, 3, 0.0);
						rotation.set_Cell(3, 1, 0.0 - global::System.Math.Sin(angle * System.Math.PI / 180.0));
						rotation.set_Cell(3, 2, 0.0);
						rotation.set_Cell(3, 3, global::System.Math.Cos(angle * System.Math.PI / 180.0));
						break;
					// Any axis other than X or Y rotates about Z. At 90 degrees, cell (1,2) is -1
					// and cell (2,1) is 1, so the occurrence's X axis is mapped onto the assembly
					// Y axis.
					default:
						rotation.set_Cell(1, 1, global::System.Math.Cos(angle * System.Math.PI / 180.0));
						rotation.set_Cell(1, 2, -global::System.Math.Sin(angle * System.Math.PI / 180.0));
						rotation.set_Cell(1, 3, 0.0);
						rotation.set_Cell(2, 1, global::System.Math.Sin(angle * System.Math.PI / 180.0));
						rotation.set_Cell(2, 2, global::System.Math.Cos(angle * System.Math.PI / 180.0));
						rotation.set_Cell(2, 3, 0.0);
						rotation.set_Cell(3, 1, 0.0);
						rotation.set_Cell(3, 2, 0.0);
						rotation.set_Cell(3, 3, 1.0);
						break;
					}
					matrix.PreMultiplyBy(rotation);
				}
				else
				{
					// A zero angle replaces the whole matrix, dropping the current orientation.
					matrix = rotation;
				}
				// The translation captured before the rotation is written back, whether the matrix
				// was rotated or replaced.
				matrix.SetTranslation(translation, false);
				occ.SetTransformWithoutConstraints(matrix);
				occ.Grounded = true;
				application.ActiveDocument.Update();
			}
			catch (Exception)
			{
			}
			RestoreGrounded(occs, bools);
			ShowSelection();
		}

		/// <summary>
		/// Ungrounds every occurrence linked to o through constraints so that the move is not held
		/// back, and records each previous grounded state in bools. The bools entries line up with
		/// occs by index, and RestoreGrounded needs both to restore them. With no constraints,
		/// only o itself is ungrounded.
		/// </summary>
		void UngroundLinkedOccs(Inventor.ComponentOccurrence o, out List<Inventor.ComponentOccurrence> occs, out bool[] bools)
		{
			occs = new List<Inventor.ComponentOccurrence>();
			CollectConstrainedOccs(o, occs);
			if (occs.Count == 0)
			{
				occs.Add(o);
			}
			bools = new bool[occs.Count];
			for (int i = 0; i < occs.Count; i++)
			{
				Inventor.ComponentOccurrence ko = occs[i];
				bools[i] = ko.Grounded;
				ko.Grounded = false;
			}
		}

		/// <summary>
		/// Adds every occurrence reachable through chains of assembly constraints, depth first,
		/// starting from o's own constraints. The Contains checks keep each occurrence in the list
		/// once and stop endless recursion on constraint cycles. Joints are not followed. For A–B
		/// and B–C constraints, starting at A gives A, B and C.
		/// </summary>
		void CollectConstrainedOccs(Inventor.ComponentOccurrence o, List<Inventor.ComponentOccurrence> occs)
		{
			foreach (Inventor.AssemblyConstraint cons in o.Constraints)
			{
				if (cons.AffectedOccurrenceOne != null && !occs.Contains(cons.AffectedOccurrenceOne))
				{
					occs.Add(cons.AffectedOccurrenceOne);
					CollectConstrainedOccs(cons.AffectedOccurrenceOne, occs);
				}
				if (cons.AffectedOccurrenceTwo != null && !occs.Contains(cons.AffectedOccurrenceTwo))
				{
					occs.Add(cons.AffectedOccurrenceTwo);
					CollectConstrainedOccs(cons.AffectedOccurrenceTwo, occs);
				}
			}
		}

		/// <summary>
		/// Restores the grounded flags captured by UngroundLinkedOccs, pairing each
		/// occurrence with its entry by index.
		/// </summary>
		void RestoreGrounded(List<Inventor.ComponentOccurrence> occs, bool[] bools)
		{
			// Needs bools to be at least as long as occs; pairs made by UngroundLinkedOccs always
			// match.
			for (int i = 0; i < occs.Count; i++)
			{
				occs[i].Grounded = bools[i];
			}
		}

		/// <summary>
		/// With one occurrence, Select is used. Otherwise, including when the list is empty, a
		/// collection is built and passed to SelectMultiple.
		/// </summary>
		void ShowSelection()
		{
			if (occsToSelect != null)
			{
				if (occsToSelect.Count == 1)
				{
					application.ActiveDocument.SelectSet.Select(occsToSelect[0]);
					return;
				}
				Inventor.ObjectCollection collection = application.TransientObjects.CreateObjectCollection();
				foreach (Inventor.ComponentOccurrence item in occsToSelect)
				{
					collection.Add(item);
				}
				application.ActiveDocument.SelectSet.SelectMultiple(collection);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a seven-row table with columns of 90 px, auto size and 68 px. Row 0 holds the
		/// heading and the reset button. Rows 1–3 hold the X/Y/Z position fields with their align
		/// buttons. Rows 4–6 hold the rotation flow panels (plus, angle box, minus, reset) with
		/// their pick buttons.
		/// </summary>
		void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(BKS_Dialog));
			tableLayoutPanel = new global::System.Windows.Forms.TableLayoutPanel();
			btn_DAuswahl_X = new global::System.Windows.Forms.Button();
			lab_DrehungZ = new global::System.Windows.Forms.Label();
			btn_AlignZ = new global::System.Windows.Forms.Button();
			btn_AlignY = new global::System.Windows.Forms.Button();
			lab_Verschiebung = new global::System.Windows.Forms.Label();
			lab_X = new global::System.Windows.Forms.Label();
			lab_Y = new global::System.Windows.Forms.Label();
			lab_Z = new global::System.Windows.Forms.Label();
			lab_DrehungX = new global::System.Windows.Forms.Label();
			btn_AlignX = new global::System.Windows.Forms.Button();
			num_X = new ITiPropertyBrowser2025.ExtendedNumericUpDown();
			num_Y = new ITiPropertyBrowser2025.ExtendedNumericUpDown();
			num_Z = new ITiPropertyBrowser2025.ExtendedNumericUpDown();
			lab_DrehungY = new global::System.Windows.Forms.Label();
			btn_DAuswahl_Y = new global::System.Windows.Forms.Button();
			btn_DAuswahl_Z = new global::System.Windows.Forms.Button();
			flowLayoutPanelCopy_X = new global::System.Windows.Forms.FlowLayoutPanel();
			btn_PlusX = new global::System.Windows.Forms.Button();
			txt_X = new global::System.Windows.Forms.TextBox();
			btn_MinusX = new global::System.Windows.Forms.Button();
			btn_VL_x = new global::System.Windows.Forms.Button();
			flowLayoutPanelCopyZ = new global::System.Windows.Forms.FlowLayoutPanel();
			btn_PlusZ = new global::System.Windows.Forms.Button();
			txt_Z = new global::System.Windows.Forms.TextBox();
			btn_MinusZ = new global::System.Windows.Forms.Button();
			btn_VL_z = new global::System.Windows.Forms.Button();
			flowLayoutPanelCopy_Y = new global::System.Windows.Forms.FlowLayoutPanel();
			btn_PlusY = new global::System.Windows.Forms.Button();
			txt_Y = new global::System.Windows.Forms.TextBox();
			btn_MinusY = new global::System.Windows.Forms.Button();
			btn_VL_y = new global::System.Windows.Forms.Button();
			btn_AlignAll = new global::System.Windows.Forms.Button();
			toolTip = new global::System.Windows.Forms.ToolTip(components);
			tableLayoutPanel.SuspendLayout();
			flowLayoutPanelCopy_X.SuspendLayout();
			flowLayoutPanelCopyZ.SuspendLayout();
			flowLayoutPanelCopy_Y.SuspendLayout();
			SuspendLayout();
			tableLayoutPanel.BackColor = global::System.Drawing.Color.FromArgb(250, 250, 250);
			tableLayoutPanel.ColumnCount = 3;
			global::System.Windows.Forms.TableLayoutColumnStyleCollection columnStyles = tableLayoutPanel.ColumnStyles;
			columnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 90f));
			columnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
			columnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 68f));
			tableLayoutPanel.Controls.Add(btn_DAuswahl_X, 2, 4);
			tableLayoutPanel.Controls.Add(lab_DrehungZ, 0, 6);
			tableLayoutPanel.Controls.Add(btn_AlignZ, 2, 3);
			tableLayoutPanel.Controls.Add(btn_AlignY, 2, 2);
			tableLayoutPanel.Controls.Add(lab_Verschiebung, 0, 0);
			tableLayoutPanel.Controls.Add(lab_X, 0, 1);
			tableLayoutPanel.Controls.Add(lab_Y, 0, 2);
			tableLayoutPanel.Controls.Add(lab_Z, 0, 3);
			tableLayoutPanel.Controls.Add(lab_DrehungX, 0, 4);
			tableLayoutPanel.Controls.Add(btn_AlignX, 2, 1);
			tableLayoutPanel.Controls.Add(num_X, 1, 1);
			tableLayoutPanel.Controls.Add(num_Y, 1, 2);
			tableLayoutPanel.Controls.Add(num_Z, 1, 3);
			tableLayoutPanel.Controls.Add(lab_DrehungY, 0, 5);
			tableLayoutPanel.Controls.Add(btn_DAuswahl_Y, 2, 5);
			tableLayoutPanel.Controls.Add(btn_DAuswahl_Z, 2, 6);
			tableLayoutPanel.Controls.Add(flowLayoutPanelCopy_X, 1, 4);
			tableLayoutPanel.Controls.Add(flowLayoutPanelCopyZ, 1, 6);
			tableLayoutPanel.Controls.Add(flowLayoutPanelCopy_Y, 1, 5);
			tableLayoutPanel.Controls.Add(btn_AlignAll, 2, 0);
			tableLayoutPanel.Font = new global::System.Drawing.Font(StringTable.GetString(13073), 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
			tableLayoutPanel.Location = new global::System.Drawing.Point(1, 1);
			tableLayoutPanel.Name = StringTable.GetString(13064);
			tableLayoutPanel.RowCount = 7;
			global::System.Windows.Forms.TableLayoutRowStyleCollection rowStyles = tableLayoutPanel.RowStyles;
			rowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 26f));
			rowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 26f));
			rowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 26f));
			rowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 26f));
			rowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 26f));
			rowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 26f));
			rowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 26f));
			tableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20f));
			tableLayoutPanel.Size = new global::System.Drawing.Size(324, 182);
			tableLayoutPanel.TabIndex = 0;
			btn_DAuswahl_X.Image = (global::System.Drawing.Image)resources.GetObject(StringTable.GetString(13156));
			btn_DAuswahl_X.Location = new global::System.Drawing.Point(297, 107);
			btn_DAuswahl_X.Name = StringTable.GetString(13122);
			btn_DAuswahl_X.Size = new global::System.Drawing.Size(24, 20);
			btn_DAuswahl_X.TabIndex = 13;
			toolTip.SetToolTip(btn_DAuswahl_X, StringTable.GetString(13098));
			btn_DAuswahl_X.UseVisualStyleBackColor = true;
			lab_DrehungZ.AutoSize = true;
			lab_DrehungZ.Font = new global::System.Drawing.Font(StringTable.GetString(12367), 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			lab_DrehungZ.ForeColor = global::System.Drawing.Color.DarkBlue;
			lab_DrehungZ.Location = new global::System.Drawing.Point(3, 156);
			lab_DrehungZ.Name = StringTable.GetString(12959);
			lab_DrehungZ.Padding = new global::System.Windows.Forms.Padding(0, 6, 0, 0);
			lab_DrehungZ.Size = new global::System.Drawing.Size(78, 19);
			lab_DrehungZ.TabIndex = 17;
			lab_DrehungZ.Text = StringTable.GetString(12913);
			btn_AlignZ.Image = (global::System.Drawing.Image)resources.GetObject(StringTable.GetString(12890));
			btn_AlignZ.Location = new global::System.Drawing.Point(297, 81);
			btn_AlignZ.Name = StringTable.GetString(12860);
			btn_AlignZ.Size = new global::System.Drawing.Size(24, 20);
			btn_AlignZ.TabIndex = 9;
			toolTip.SetToolTip(btn_AlignZ, StringTable.GetString(12824));
			btn_AlignZ.UseVisualStyleBackColor = true;
			btn_AlignY.Image = (global::System.Drawing.Image)resources.GetObject(StringTable.GetString(12822));
			btn_AlignY.Location = new global::System.Drawing.Point(297, 55);
			btn_AlignY.Name = StringTable.GetString(13800);
			btn_AlignY.Size = new global::System.Drawing.Size(24, 20);
			btn_AlignY.TabIndex = 6;
			toolTip.SetToolTip(btn_AlignY, StringTable.GetString(13275));
			btn_AlignY.UseVisualStyleBackColor = true;
			lab_Verschiebung.AutoSize = true;
			tableLayoutPanel.SetColumnSpan(lab_Verschiebung, 2);
			lab_Verschiebung.Font = new global::System.Drawing.Font(StringTable.GetString(13270), 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
			lab_Verschiebung.ForeColor = global::System.Drawing.Color.DarkBlue;
			lab_Verschiebung.Location = new global::System.Drawing.Point(3, 0);
			lab_Verschiebung.Name = StringTable.GetString(13243);
			lab_Verschiebung.Padding = new global::System.Windows.Forms.Padding(0, 3, 0, 0);
			lab_Verschiebung.Size = new global::System.Drawing.Size(144, 24);
			lab_Verschiebung.TabIndex = 0;
			lab_Verschiebung.Text = StringTable.GetString(13228);
			lab_X.AutoSize = true;
			lab_X.Font = new global::System.Drawing.Font(StringTable.GetString(12367), 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			lab_X.ForeColor = global::System.Drawing.Color.Firebrick;
			lab_X.Location = new global::System.Drawing.Point(3, 26);
			lab_X.Name = StringTable.GetString(4258);
			lab_X.Padding = new global::System.Windows.Forms.Padding(0, 6, 0, 0);
			lab_X.Size = new global::System.Drawing.Size(58, 19);
			lab_X.TabIndex = 1;
			lab_X.Text = StringTable.GetString(4231);
			lab_Y.AutoSize = true;
			lab_Y.Font = new global::System.Drawing.Font(StringTable.GetString(12367), 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			lab_Y.ForeColor = global::System.Drawing.Color.ForestGreen;
			lab_Y.Location = new global::System.Drawing.Point(3, 52);
			lab_Y.Name = StringTable.GetString(4627);
			lab_Y.Padding = new global::System.Windows.Forms.Padding(0, 6, 0, 0);
			lab_Y.Size = new global::System.Drawing.Size(57, 19);
			lab_Y.TabIndex = 4;
			lab_Y.Text = StringTable.GetString(12370);
			lab_Z.AutoSize = true;
			lab_Z.Font = new global::System.Drawing.Font(StringTable.GetString(12367), 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			lab_Z.ForeColor = global::System.Drawing.Color.DarkBlue;
			lab_Z.Location = new global::System.Drawing.Point(3, 78);
			lab_Z.Name = StringTable.GetString(12335);
			lab_Z.Padding = new global::System.Windows.Forms.Padding(0, 6, 0, 0);
			lab_Z.Size = new global::System.Drawing.Size(57, 19);
			lab_Z.TabIndex = 7;
			lab_Z.Text = StringTable.GetString(13294);
			lab_DrehungX.AutoSize = true;
			lab_DrehungX.Font = new global::System.Drawing.Font(StringTable.GetString(12367), 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			lab_DrehungX.ForeColor = global::System.Drawing.Color.Firebrick;
			lab_DrehungX.Location = new global::System.Drawing.Point(3, 104);
			lab_DrehungX.Name = StringTable.GetString(14537);
			lab_DrehungX.Padding = new global::System.Windows.Forms.Padding(0, 6, 0, 0);
			lab_DrehungX.Size = new global::System.Drawing.Size(79, 19);
			lab_DrehungX.TabIndex = 11;
			lab_DrehungX.Text = StringTable.GetString(14422);
			btn_AlignX.Image = (global::System.Drawing.Image)resources.GetObject(StringTable.GetString(14381));
			btn_AlignX.Location = new global::System.Drawing.Point(297, 29);
			btn_AlignX.Name = StringTable.GetString(15357);
			btn_AlignX.Size = new global::System.Drawing.Size(24, 20);
			btn_AlignX.TabIndex = 3;
			toolTip.SetToolTip(btn_AlignX, StringTable.GetString(15299));
			btn_AlignX.UseVisualStyleBackColor = true;
			num_X.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			num_X.Digits = 0;
			num_X.LargeStep = 0.0;
			num_X.Location = new global::System.Drawing.Point(93, 29);
			num_X.MaximumSize = new global::System.Drawing.Size(500, 23);
			num_X.MaxValue = double.PositiveInfinity;
			num_X.MinimumSize = new global::System.Drawing.Size(120, 23);
			num_X.MinValue = double.NegativeInfinity;
			num_X.Name = StringTable.GetString(13080);
			num_X.RundenWert = 0.0;
			num_X.Size = new global::System.Drawing.Size(198, 23);
			num_X.SmallStep = 0.0;
			num_X.TabIndex = 2;
			num_X.Value = "";
			num_Y.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			num_Y.Digits = 0;
			num_Y.LargeStep = 0.0;
			num_Y.Location = new global::System.Drawing.Point(93, 55);
			num_Y.MaximumSize = new global::System.Drawing.Size(500, 23);
			num_Y.MaxValue = double.PositiveInfinity;
			num_Y.MinimumSize = new global::System.Drawing.Size(120, 23);
			num_Y.MinValue = double.NegativeInfinity;
			num_Y.Name = StringTable.GetString(4314);
			num_Y.RundenWert = 0.0;
			num_Y.Size = new global::System.Drawing.Size(198, 23);
			num_Y.SmallStep = 0.0;
			num_Y.TabIndex = 5;
			num_Y.Value = "";
			num_Z.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			num_Z.Digits = 0;
			num_Z.LargeStep = 0.0;
			num_Z.Location = new global::System.Drawing.Point(93, 81);
			num_Z.MaximumSize = new global::System.Drawing.Size(500, 23);
			num_Z.MaxValue = double.PositiveInfinity;
			num_Z.MinimumSize = new global::System.Drawing.Size(120, 23);
			num_Z.MinValue = double.NegativeInfinity;
			num_Z.Name = StringTable.GetString(15281);
			num_Z.RundenWert = 0.0;
			num_Z.Size = new global::System.Drawing.Size(198, 23);
			num_Z.SmallStep = 0.0;
			num_Z.TabIndex = 8;
			num_Z.Value = "";
			lab_DrehungY.AutoSize = true;
			lab_DrehungY.Font = new global::System.Drawing.Font(StringTable.GetString(12367), 8.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			lab_DrehungY.ForeColor = global::System.Drawing.Color.ForestGreen;
			lab_DrehungY.Location = new global::System.Drawing.Point(3, 130);
			lab_DrehungY.Name = StringTable.GetString(15286);
			lab_DrehungY.Padding = new global::System.Windows.Forms.Padding(0, 6, 0, 0);
			lab_DrehungY.Size = new global::System.Drawing.Size(78, 19);
			lab_DrehungY.TabIndex = 14;
			lab_DrehungY.Text = StringTable.GetString(15279);
			btn_DAuswahl_Y.Image = (global::System.Drawing.Image)resources.GetObject(StringTable.GetString(15089));
			btn_DAuswahl_Y.Location = new global::System.Drawing.Point(297, 133);
			btn_DAuswahl_Y.Name = StringTable.GetString(46);
			btn_DAuswahl_Y.Size = new global::System.Drawing.Size(24, 20);
			btn_DAuswahl_Y.TabIndex = 16;
			toolTip.SetToolTip(btn_DAuswahl_Y, StringTable.GetString(4407));
			btn_DAuswahl_Y.UseVisualStyleBackColor = true;
			btn_DAuswahl_Z.Image = (global::System.Drawing.Image)resources.GetObject(StringTable.GetString(4389));
			btn_DAuswahl_Z.Location = new global::System.Drawing.Point(297, 159);
			btn_DAuswahl_Z.Name = StringTable.GetString(4355);
			btn_DAuswahl_Z.Size = new global::System.Drawing.Size(24, 20);
			btn_DAuswahl_Z.TabIndex = 19;
			toolTip.SetToolTip(btn_DAuswahl_Z, StringTable.GetString(5628));
			btn_DAuswahl_Z.UseVisualStyleBackColor = true;
			flowLayoutPanelCopy_X.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			flowLayoutPanelCopy_X.Controls.Add(btn_PlusX);
			flowLayoutPanelCopy_X.Controls.Add(txt_X);
			flowLayoutPanelCopy_X.Controls.Add(btn_MinusX);
			flowLayoutPanelCopy_X.Controls.Add(btn_VL_x);
			flowLayoutPanelCopy_X.Location = new global::System.Drawing.Point(90, 104);
			flowLayoutPanelCopy_X.Margin = new global::System.Windows.Forms.Padding(0);
			flowLayoutPanelCopy_X.Name = StringTable.GetString(5603);
			flowLayoutPanelCopy_X.Size = new global::System.Drawing.Size(204, 26);
			flowLayoutPanelCopy_X.TabIndex = 12;
			btn_PlusX.Image = global::ITiPropertyBrowser2025.Properties.Resources.GUZ;
			btn_PlusX.Location = new global::System.Drawing.Point(7, 1);
			btn_PlusX.Margin = new global::System.Windows.Forms.Padding(7, 1, 3, 3);
			btn_PlusX.Name = StringTable.GetString(4307);
			btn_PlusX.Size = new global::System.Drawing.Size(26, 23);
			btn_PlusX.TabIndex = 0;
			btn_PlusX.UseVisualStyleBackColor = true;
			txt_X.Location = new global::System.Drawing.Point(39, 3);
			txt_X.Name = StringTable.GetString(4298);
			txt_X.Size = new global::System.Drawing.Size(40, 22);
			txt_X.TabIndex = 1;
			txt_X.Text = StringTable.GetString(13178);
			txt_X.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			btn_MinusX.Image = global::ITiPropertyBrowser2025.Properties.Resources.UZ;
			btn_MinusX.Location = new global::System.Drawing.Point(85, 1);
			btn_MinusX.Margin = new global::System.Windows.Forms.Padding(3, 1, 3, 3);
			btn_MinusX.Name = StringTable.GetString(4266);
			btn_MinusX.Size = new global::System.Drawing.Size(26, 23);
			btn_MinusX.TabIndex = 2;
			btn_MinusX.UseVisualStyleBackColor = true;
			btn_VL_x.Location = new global::System.Drawing.Point(117, 1);
			btn_VL_x.Margin = new global::System.Windows.Forms.Padding(3, 1, 3, 3);
			btn_VL_x.Name = StringTable.GetString(4331);
			btn_VL_x.Size = new global::System.Drawing.Size(26, 23);
			btn_VL_x.TabIndex = 3;
			btn_VL_x.Text = StringTable.GetString(13152);
			btn_VL_x.UseVisualStyleBackColor = true;
			flowLayoutPanelCopyZ.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			flowLayoutPanelCopyZ.Controls.Add(btn_PlusZ);
			flowLayoutPanelCopyZ.Controls.Add(txt_Z);
			flowLayoutPanelCopyZ.Controls.Add(btn_MinusZ);
			flowLayoutPanelCopyZ.Controls.Add(btn_VL_z);
			flowLayoutPanelCopyZ.Location = new global::System.Drawing.Point(90, 156);
			flowLayoutPanelCopyZ.Margin = new global::System.Windows.Forms.Padding(0);
			flowLayoutPanelCopyZ.Name = StringTable.GetString(12135);
			flowLayoutPanelCopyZ.Size = new global::System.Drawing.Size(204, 26);
			flowLayoutPanelCopyZ.TabIndex = 18;
			btn_PlusZ.Image = global::ITiPropertyBrowser2025.Properties.Resources.GUZ;
			btn_PlusZ.Location = new global::System.Drawing.Point(7, 1);
			btn_PlusZ.Margin = new global::System.Windows.Forms.Padding(7, 1, 3, 3);
			btn_PlusZ.Name = StringTable.GetString(12094);
			btn_PlusZ.Size = new global::System.Drawing.Size(26, 23);
			btn_PlusZ.TabIndex = 0;
			btn_PlusZ.UseVisualStyleBackColor = true;
			txt_Z.Location = new global::System.Drawing.Point(39, 3);
			txt_Z.Name = StringTable.GetString(12387);
			txt_Z.Size = new global::System.Drawing.Size(40, 22);
			txt_Z.TabIndex = 1;
			txt_Z.Text = StringTable.GetString(13178);
			txt_Z.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			btn_MinusZ.Image = global::ITiPropertyBrowser2025.Properties.Resources.UZ;
			btn_MinusZ.Location = new global::System.Drawing.Point(85, 1);
			btn_MinusZ.Margin = new global::System.Windows.Forms.Padding(3, 1, 3, 3);
			btn_MinusZ.Name = StringTable.GetString(13183);
			btn_MinusZ.Size = new global::System.Drawing.Size(26, 23);
			btn_MinusZ.TabIndex = 2;
			btn_MinusZ.UseVisualStyleBackColor = true;
			btn_VL_z.Location = new global::System.Drawing.Point(117, 1);
			btn_VL_z.Margin = new global::System.Windows.Forms.Padding(3, 1, 3, 3);
			btn_VL_z.Name = StringTable.GetString(13175);
			btn_VL_z.Size = new global::System.Drawing.Size(26, 23);
			btn_VL_z.TabIndex = 3;
			btn_VL_z.Text = StringTable.GetString(13152);
			btn_VL_z.UseVisualStyleBackColor = true;
			flowLayoutPanelCopy_Y.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			flowLayoutPanelCopy_Y.Controls.Add(btn_PlusY);
			flowLayoutPanelCopy_Y.Controls.Add(txt_Y);
			flowLayoutPanelCopy_Y.Controls.Add(btn_MinusY);
			flowLayoutPanelCopy_Y.Controls.Add(btn_VL_y);
			flowLayoutPanelCopy_Y.Location = new global::System.Drawing.Point(90, 130);
			flowLayoutPanelCopy_Y.Margin = new global::System.Windows.Forms.Padding(0);
			flowLayoutPanelCopy_Y.Name = StringTable.GetString(13200);
			flowLayoutPanelCopy_Y.Size = new global::System.Drawing.Size(204, 26);
			flowLayoutPanelCopy_Y.TabIndex = 15;
			btn_PlusY.Image = global::ITiPropertyBrowser2025.Properties.Resources.GUZ;
			btn_PlusY.Location = new global::System.Drawing.Point(7, 1);
			btn_PlusY.Margin = new global::System.Windows.Forms.Padding(7, 1, 3, 3);
			btn_PlusY.Name = StringTable.GetString(13187);
			btn_PlusY.Size = new global::System.Drawing.Size(26, 23);
			btn_PlusY.TabIndex = 0;
			btn_PlusY.UseVisualStyleBackColor = true;
			txt_Y.Location = new global::System.Drawing.Point(39, 3);
			txt_Y.Name = StringTable.GetString(4619);
			txt_Y.Size = new global::System.Drawing.Size(40, 22);
			txt_Y.TabIndex = 1;
			txt_Y.Text = StringTable.GetString(13178);
			txt_Y.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			btn_MinusY.Image = global::ITiPropertyBrowser2025.Properties.Resources.UZ;
			btn_MinusY.Location = new global::System.Drawing.Point(85, 1);
			btn_MinusY.Margin = new global::System.Windows.Forms.Padding(3, 1, 3, 3);
			btn_MinusY.Name = StringTable.GetString(4612);
			btn_MinusY.Size = new global::System.Drawing.Size(26, 23);
			btn_MinusY.TabIndex = 2;
			btn_MinusY.UseVisualStyleBackColor = true;
			btn_VL_y.Location = new global::System.Drawing.Point(117, 1);
			btn_VL_y.Margin = new global::System.Windows.Forms.Padding(3, 1, 3, 3);
			btn_VL_y.Name = StringTable.GetString(13045);
			btn_VL_y.Size = new global::System.Drawing.Size(26, 23);
			btn_VL_y.TabIndex = 3;
			btn_VL_y.Text = StringTable.GetString(13152);
			btn_VL_y.UseVisualStyleBackColor = true;
			btn_AlignAll.Image = (global::System.Drawing.Image)resources.GetObject(StringTable.GetString(13038));
			btn_AlignAll.Location = new global::System.Drawing.Point(297, 3);
			btn_AlignAll.Name = StringTable.GetString(12995);
			btn_AlignAll.Size = new global::System.Drawing.Size(24, 20);
			btn_AlignAll.TabIndex = 10;
			toolTip.SetToolTip(btn_AlignAll, StringTable.GetString(12974));
			btn_AlignAll.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
			BackColor = global::System.Drawing.Color.MidnightBlue;
			base.Controls.Add(tableLayoutPanel);
			ForeColor = global::System.Drawing.Color.FromArgb(20, 20, 25);
			base.Name = StringTable.GetString(13639);
			base.Size = new global::System.Drawing.Size(326, 184);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			flowLayoutPanelCopy_X.ResumeLayout(false);
			flowLayoutPanelCopy_X.PerformLayout();
			flowLayoutPanelCopyZ.ResumeLayout(false);
			flowLayoutPanelCopyZ.PerformLayout();
			flowLayoutPanelCopy_Y.ResumeLayout(false);
			flowLayoutPanelCopy_Y.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Selects the rotation axis; any value other than X or Y is treated as Z by
		/// RotateOccurrence.
		/// </summary>
		private enum Axis
		{
			X = 0,
			Y = 1,
			Z = 2,
		}

		/// <summary>
		/// AlignX, AlignY and AlignZ copy one translation component from the reference, and
		/// ResetPosition copies its whole transform.
		/// </summary>
		private enum AlignmentAction
		{
			AlignX = 0,
			AlignY = 1,
			AlignZ = 2,
			ResetPosition = 3,
		}
	}
}
