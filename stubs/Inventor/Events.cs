// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;

namespace Inventor
{
    public delegate void DocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void DocumentNameEventHandler(_Document DocumentObject, string FullDocumentName, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void DocumentObjectEventHandler(_Document DocumentObject, object Object, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ViewEventHandler(View ViewObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void EditObjectEventHandler(object EditObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void SelectSetEventHandler(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void FeatureEventHandler(_Document DocumentObject, PartFeature Feature, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ParameterEventHandler(_Document DocumentObject, Parameter Parameter, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void OccurrenceEventHandler(_AssemblyDocument DocumentObject, ComponentOccurrence Occurrence, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ModelStateEventHandler(_Document DocumentObject, ModelState ModelState, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void TransactionEventHandler(Transaction TransactionObject, NameValueMap Context, EventTimingEnum BeforeOrAfter, out HandlingCodeEnum HandlingCode);
    public delegate void CommandEventHandler(string CommandName, NameValueMap Context);
    public delegate void ContextMenuItemsEventHandler(NameValueMap ContextMenuItemNames);
    public delegate void ExecuteEventHandler(NameValueMap Context);
    public delegate void SelectEventHandler(ObjectsEnumerator JustSelectedEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View);
    public delegate void PreSelectEventHandler(ref object PreSelectEntity, ref ObjectCollection MorePreSelectEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View);
    public delegate void HighlightPreSelectEventHandler(ref object PreSelectEntity, out bool DoHighlight, ref ObjectCollection MorePreSelectEntities, SelectionDeviceEnum SelectionDevice, Point ModelPosition, Point2d ViewPosition, View View);
    public delegate void KeyboardEventHandler(int KeyCode, ShiftStateEnum ShiftKeys);
    public delegate void TerminateEventHandler();

    /// <summary>
    /// Calls every handler of an event and runs the before/after protocol around a change.
    /// </summary>
    internal static class Raise
    {
        internal static HandlingCodeEnum Each<T>(T handlers, Func<T, HandlingCodeEnum> call) where T : Delegate
        {
            HandlingCodeEnum result = HandlingCodeEnum.kEventNotHandled;
            if (handlers == null)
            {
                return result;
            }
            foreach (T handler in handlers.GetInvocationList())
            {
                if (call(handler) == HandlingCodeEnum.kEventCanceled)
                {
                    result = HandlingCodeEnum.kEventCanceled;
                }
            }
            return result;
        }

        /// <summary>
        /// kBefore, the change, kAfter. A kBefore handler answering kEventCanceled stops the change
        /// and the handlers get kAbort instead of kAfter.
        /// </summary>
        internal static bool Around(Func<EventTimingEnum, HandlingCodeEnum> notify, Action change)
        {
            if (notify(EventTimingEnum.kBefore) == HandlingCodeEnum.kEventCanceled)
            {
                notify(EventTimingEnum.kAbort);
                return false;
            }
            change();
            notify(EventTimingEnum.kAfter);
            return true;
        }
    }

    public class ApplicationEvents
    {
        public event DocumentEventHandler OnNewDocument;
        public event DocumentEventHandler OnOpenDocument;
        public event DocumentEventHandler OnActivateDocument;
        public event DocumentEventHandler OnDeactivateDocument;
        public event DocumentNameEventHandler OnCloseDocument;
        /// <summary>
        /// Inventor's OnSaveDocument handlers get no object argument; this stub gives them an extra
        /// one through DocumentObjectEventHandler.
        /// </summary>
        public event DocumentObjectEventHandler OnSaveDocument;
        public event ViewEventHandler OnActivateView;
        public event EditObjectEventHandler OnActivateEditObject;

        internal HandlingCodeEnum NewDocument(_Document d, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnNewDocument, h => { h(d, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum OpenDocument(_Document d, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnOpenDocument, h => { h(d, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum ActivateDocument(_Document d, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnActivateDocument, h => { h(d, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum DeactivateDocument(_Document d, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnDeactivateDocument, h => { h(d, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum CloseDocument(_Document d, string name, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnCloseDocument, h => { h(d, name, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum SaveDocument(_Document d, object o, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnSaveDocument, h => { h(d, o, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum ActivateView(View v, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnActivateView, h => { h(v, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum ActivateEditObject(object o, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnActivateEditObject, h => { h(o, t, c, out var r); return r; });
        }
    }

    /// <summary>
    /// Events of one document (Document.DocumentEvents).
    /// </summary>
    public class DocumentEvents
    {
        public event SelectSetEventHandler OnChangeSelectSet;
        public event DocumentObjectEventHandler OnChange;

        internal HandlingCodeEnum ChangeSelectSet(EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnChangeSelectSet, h => { h(t, c, out var r); return r; });
        }

        internal HandlingCodeEnum Change(_Document d, object o, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnChange, h => { h(d, o, t, c, out var r); return r; });
        }
    }

    public class ModelingEvents
    {
        public event FeatureEventHandler OnNewFeature;
        public event FeatureEventHandler OnFeatureChange;
        public event ParameterEventHandler OnParameterChange;
        public event DocumentObjectEventHandler OnDocumentUpdate;

        internal HandlingCodeEnum NewFeature(_Document d, PartFeature f, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnNewFeature, h => { h(d, f, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum FeatureChange(_Document d, PartFeature f, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnFeatureChange, h => { h(d, f, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum ParameterChange(_Document d, Parameter p, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnParameterChange, h => { h(d, p, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum DocumentUpdate(_Document d, object o, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnDocumentUpdate, h => { h(d, o, t, c, out var r); return r; });
        }
    }

    public class AssemblyEvents
    {
        public event OccurrenceEventHandler OnNewOccurrence;
        public event OccurrenceEventHandler OnOccurrenceChange;

        internal HandlingCodeEnum NewOccurrence(_AssemblyDocument d, ComponentOccurrence o, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnNewOccurrence, h => { h(d, o, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum OccurrenceChange(_AssemblyDocument d, ComponentOccurrence o, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnOccurrenceChange, h => { h(d, o, t, c, out var r); return r; });
        }
    }

    public class StyleEvents
    {
        public event DocumentObjectEventHandler OnStyleChange;

        internal HandlingCodeEnum StyleChange(_Document d, object o, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnStyleChange, h => { h(d, o, t, c, out var r); return r; });
        }
    }

    public class ModelStateEvents
    {
        public event ModelStateEventHandler OnActivateModelState;
        public event ModelStateEventHandler OnNewModelState;

        internal HandlingCodeEnum ActivateModelState(_Document d, ModelState m, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnActivateModelState, h => { h(d, m, t, c, out var r); return r; });
        }

        internal HandlingCodeEnum NewModelState(_Document d, ModelState m, EventTimingEnum t, NameValueMap c)
        {
            return Raise.Each(OnNewModelState, h => { h(d, m, t, c, out var r); return r; });
        }
    }

    public class TransactionEvents
    {
        public event TransactionEventHandler OnCommit;
        public event TransactionEventHandler OnAbort;

        internal HandlingCodeEnum Commit(Transaction x, NameValueMap c, EventTimingEnum t)
        {
            return Raise.Each(OnCommit, h => { h(x, c, t, out var r); return r; });
        }

        internal HandlingCodeEnum Abort(Transaction x, NameValueMap c, EventTimingEnum t)
        {
            return Raise.Each(OnAbort, h => { h(x, c, t, out var r); return r; });
        }
    }

    public class UserInputEvents
    {
        public event CommandEventHandler OnActivateCommand;
        public event ContextMenuItemsEventHandler OnContextMenu;

        internal void ActivateCommand(string name, NameValueMap c)
        {
            OnActivateCommand?.Invoke(name, c);
        }

        internal void ContextMenu(NameValueMap items)
        {
            OnContextMenu?.Invoke(items);
        }
    }
}
