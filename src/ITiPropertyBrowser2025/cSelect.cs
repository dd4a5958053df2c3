using Inventor;
using System.Runtime.InteropServices;

namespace ITiPropertyBrowser2025
{

	
	public class cSelect
	{
	

		public cSelect(Inventor.Application inventorApp)
		{
			m_inventorApplication = inventorApp;

		}

		private Inventor.Application m_inventorApplication;
		private bool m_UseMouseMove;
		private bool m_showMiniToolbar = true;
		
		private Inventor.InteractionEvents m_InteractionEvents;
		private Inventor.SelectEvents m_SelectEvents;
		private Inventor.UserInputEvents m_UserInputEvents;
		private Inventor.KeyboardEvents m_KeyboardEvents;
		private Inventor.MiniToolbar m_miniToolbar;
		private System.Collections.Generic.List<Inventor.SelectionFilterEnum> m_SupportedFilters;
		[DllImport("user32.dll")]
		public static extern int SetForegroundWindow(System.IntPtr hwnd);


		/// <summary>
		/// Static, so every instance shares one flag. Each finish or cancel path below sets it to
		/// false.
		/// </summary>
		public static bool bStillSelecting;
		public bool ButtonWeiterGeklickt;
		public bool ButtonAbbrechenGeklickt;
		private bool m_boundingBox;

		internal Inventor.Point anchorPoint;
		private Inventor.CommandBar m_myCommandBar;
		private Inventor.ButtonDefinition m_myButtonDefinition;
		
		/// <summary>
		/// Starts an interaction in the host and waits, pumping messages, until the user finishes
		/// (Continue, Enter, Space, context menu, a pick in mouse-move mode) or cancels. Returns the
		/// picked objects; a cancel returns none.
		/// </summary>
		public ObjectsEnumerator DoSelection(System.Collections.Generic.List<SelectionFilterEnum> filters, bool useMouseMove, bool showMiniToolbar, bool boundingBox, string statusText, string toolbarText, ComponentOccurrence contextOccurrence, out bool aborted)
		{
			m_SupportedFilters = filters;
			m_UseMouseMove = useMouseMove;
			m_showMiniToolbar = showMiniToolbar;
			m_boundingBox = boundingBox;
			ButtonWeiterGeklickt = false;
			ButtonAbbrechenGeklickt = false;

			m_InteractionEvents = m_inventorApplication.CommandManager.CreateInteractionEvents();
			m_InteractionEvents.StatusBarText = statusText;
			m_InteractionEvents.OnPreSelect += m_InteractionEvents_OnPreSelect;
			m_SelectEvents = m_InteractionEvents.SelectEvents;
			foreach (SelectionFilterEnum filter in m_SupportedFilters)
			{
				m_SelectEvents.AddSelectionFilter(filter);
			}
			m_SelectEvents.OnSelect += m_SelectEvents_OnSelect;
			m_SelectEvents.OnPreSelect += m_SelectEvents_OnPreSelect;
			m_SelectEvents.OnTerminate += m_SelectEvents_OnTerminate;
			m_KeyboardEvents = m_InteractionEvents.KeyboardEvents;
			m_KeyboardEvents.OnKeyDown += m_KeyboardEvents_OnKeyDown;
			m_KeyboardEvents.OnKeyUp += m_KeyboardEvents_OnKeyUp;
			m_UserInputEvents = m_inventorApplication.CommandManager.UserInputEvents;
			m_UserInputEvents.OnContextMenu += m_UserInputEvents_OnContextMenu;
			m_miniToolbar = m_inventorApplication.CommandManager.CreateMiniToolbar();
			m_miniToolbar.OnOK += m_miniToolbar_OnOK;
			m_miniToolbar.OnCancel += m_miniToolbar_OnCancel;

			bStillSelecting = true;
			m_InteractionEvents.Start();
			((Inventor.MiniToolbarObject)m_miniToolbar).Visible = m_showMiniToolbar;
			while (bStillSelecting)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}

			ObjectsEnumerator selected = m_SelectEvents.SelectedEntities;
			if (ButtonAbbrechenGeklickt)
			{
				selected = m_inventorApplication.TransientObjects.CreateObjectCollection();
			}
			m_UserInputEvents.OnContextMenu -= m_UserInputEvents_OnContextMenu;
			m_miniToolbar.Delete();
			m_InteractionEvents.Stop();
			aborted = ButtonAbbrechenGeklickt;
			return selected;
		}

		private void m_KeyboardEvents_OnKeyDown(int KeyCode, Inventor.ShiftStateEnum Shift)
		{
		}

		private void m_KeyboardEvents_OnKeyUp(int KeyCode, Inventor.ShiftStateEnum Shift)
		{
			m_boundingBox = false;
			switch (KeyCode)
			{
				// Enter and Space count as finishing on key release, not on key press. Any key
				// release also clears m_boundingBox.
				case (int)System.Windows.Forms.Keys.Enter:
				case (int)System.Windows.Forms.Keys.Space:
					bStillSelecting = false;
					ButtonWeiterGeklickt = true;
					break;
				default:
					break;

			}

		}
		//  InteractionEvents
		private void m_InteractionEvents_OnPreSelect(ref object PreSelectEntity, out bool DoHighlight, ref ObjectCollection MorePreSelectEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View)
		{
			DoHighlight = true; // use standard highlight
		}
		// MiniToolbar event handler 
		void m_SelectionToolbar_OnExecute(ObjectsEnumerator Objects, SelectionDeviceEnum SelectDevice, Point ModelPosition, Point2d ViewPosition, View View)
		{
		}

		// SelectEvents event handler
		void m_SelectEvents_OnSelect(ObjectsEnumerator JustSelectedEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, Inventor.View View)
		{
			((Inventor.MiniToolbarObject)m_miniToolbar).Visible = false;

			// In mouse-move mode the first selection ends picking at once and shows the toolbar
			// where it was last placed, skipping the placement below.
			if (m_UseMouseMove == true)
			{
				//keep track of the mouse's current position
				anchorPoint = ModelPosition;
				bStillSelecting = false;
				((Inventor.MiniToolbarObject)m_miniToolbar).Visible = true;
				return;
			}
			// After every pick the toolbar is shown again near the pointer, so Continue and Cancel
			// stay available.
			if (((Inventor.SelectEventsObject)m_SelectEvents).SelectedEntities.Count > 0)
			{
				((Inventor.MiniToolbarObject)m_miniToolbar).Visible = true;
				//Try to put the mini toolbar where the pointer is at
				Point2d myMiniToolbarPosition = ViewPosition.Copy();
				//If the current pointer is outside the view, center the toolbar in the view
				if (myMiniToolbarPosition.X < 0 || myMiniToolbarPosition.X > m_inventorApplication.ActiveView.Width
					|| myMiniToolbarPosition.Y < 0 || myMiniToolbarPosition.Y > m_inventorApplication.ActiveView.Height)
				{
					// Example: a 1200 by 800 view gives a centre of (600, 400), then (610, 410)
					// after the offset below.
					myMiniToolbarPosition.X = m_inventorApplication.ActiveView.Width / 2;
					myMiniToolbarPosition.Y = m_inventorApplication.ActiveView.Height / 2;
				}
				//do not place the toolbar right on top of the mouse, but a little downright from it
				myMiniToolbarPosition.X = myMiniToolbarPosition.X + 10;
				// The offset is added after the clamp, so a pointer on the right or bottom edge
				// can put the toolbar up to 10 units past the view.
				myMiniToolbarPosition.Y = myMiniToolbarPosition.Y + 10;
				m_miniToolbar.Position = myMiniToolbarPosition;
			}
		}
	

		private void m_SelectEvents_OnPreSelect(ref object PreSelectEntity, ref ObjectCollection MorePreSelectEntities, SelectionDeviceEnum SelectionDevice,
			Point ModelPosition, Point2d ViewPosition, Inventor.View View)
		{

		}

		private void m_SelectEvents_OnTerminate()
		{
			bStillSelecting = false;

		}

		private void m_UserInputEvents_OnContextMenu(NameValueMap ContextMenuItemNames)
		{
			// Opening the context menu counts as finishing, the same as Enter, not as cancelling.
			bStillSelecting = false;
			ButtonWeiterGeklickt = true;

		}


		private void m_miniToolbar_OnCancel()
		{
			// Cancel on the toolbar is the only path here that marks a cancel rather than a
			// finish.
			bStillSelecting = false;
			ButtonAbbrechenGeklickt = true;

		}

		private void m_miniToolbar_OnOK()
		{
			bStillSelecting = false;
			ButtonWeiterGeklickt = true;

		}



	}

}
