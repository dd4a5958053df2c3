// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Inventor
{
    /// <summary>
    /// A drawing with one sheet at the start; its views show parts or assemblies.
    /// </summary>
    public class DrawingDocument : Document
    {
        private Sheet activeSheet;

        internal DrawingDocument(Application application, string fullFileName)
            : base(application, DocumentTypeEnum.kDrawingDocumentObject, fullFileName)
        {
            activeSheet = new Sheet(this, "Blatt:1");
            Sheets.items.Add(activeSheet);
        }

        public Sheets Sheets { get; } = new Sheets();
        public TitleBlockDefinitions TitleBlockDefinitions { get; } = new TitleBlockDefinitions();

        public Sheet ActiveSheet
        {
            get { return activeSheet; }
        }

        public override DocumentsEnumerator ReferencedDocuments
        {
            get { return new DocumentsEnumerator(Sheets.items.SelectMany(s => s.DrawingViews.items).Select(v => v.Model).Distinct()); }
        }

        internal void Activate(Sheet sheet)
        {
            Raise.Around(t => application.ApplicationEvents.ActivateEditObject(sheet, t, application.Context(this)), () => activeSheet = sheet);
        }
    }

    public class Sheets : ItemList<Sheet>
    {
    }

    public class Sheet
    {
        private readonly DrawingDocument drawing;

        internal Sheet(DrawingDocument drawing, string name)
        {
            this.drawing = drawing;
            Name = name;
            DrawingViews = new DrawingViews(this);
        }

        public string Name { get; }
        public DrawingViews DrawingViews { get; }
        public TitleBlock TitleBlock { get; private set; }

        public object Parent
        {
            get { return drawing; }
        }

        public void Activate()
        {
            drawing.Activate(this);
        }

        /// <summary>
        /// Places a title block; PromptStrings fill its prompted text boxes in order.
        /// </summary>
        public TitleBlock AddTitleBlock(TitleBlockDefinition TitleBlockDefinition, object TitleBlockLocation = null, object PromptStrings = null)
        {
            var block = new TitleBlock(drawing, TitleBlockDefinition);
            if (PromptStrings is string[] prompts)
            {
                List<TextBox> prompted = TitleBlockDefinition.Sketch.TextBoxes.items.Where(b => b.IsPrompted).ToList();
                for (int i = 0; i < prompts.Length && i < prompted.Count; i++)
                {
                    block.results[prompted[i]] = prompts[i];
                }
            }
            drawing.Change(block, () => TitleBlock = block);
            return block;
        }
    }

    public class DrawingViews : ItemList<DrawingView>
    {
        private readonly Sheet sheet;

        internal DrawingViews(Sheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// A base view of a part or assembly at Position (sheet cm) with the given scale.
        /// </summary>
        public DrawingView AddBaseView(Document Model, Point2d Position, double Scale = 1.0)
        {
            // Inventor's AddBaseView also takes a view orientation argument and a view style
            // argument that it requires; this stub has neither and always makes a standard view.
            if (!(Model is PartDocument || Model is AssemblyDocument))
            {
                throw new ArgumentException("A view shows a part or an assembly");
            }
            var view = new DrawingView(sheet, "Ansicht" + (items.Count + 1), Model, Position.Copy(), Scale);
            var drawing = (DrawingDocument)sheet.Parent;
            drawing.Change(view, () => items.Add(view));
            return view;
        }
    }

    public class DrawingView
    {
        internal DrawingView(Sheet parent, string name, Document model, Point2d position, double scale)
        {
            Parent = parent;
            Name = name;
            Model = model;
            Position = position;
            Scale = scale;
            ReferencedDocumentDescriptor = new DocumentDescriptor(model);
        }

        internal Document Model { get; }
        public Sheet Parent { get; }
        public string Name { get; }
        public Point2d Position { get; }
        public double Scale { get; }
        public DrawingViewTypeEnum ViewType { get; } = DrawingViewTypeEnum.kStandardDrawingViewType;
        public DocumentDescriptor ReferencedDocumentDescriptor { get; }
    }

    public class DocumentDescriptor
    {
        private readonly Document document;

        internal DocumentDescriptor(Document document)
        {
            this.document = document;
        }

        public object ReferencedDocument
        {
            get { return document; }
        }
    }

    public class TitleBlockDefinitions : ItemList<TitleBlockDefinition>
    {
        public TitleBlockDefinition Add(string Name)
        {
            var definition = new TitleBlockDefinition(Name);
            items.Add(definition);
            return definition;
        }
    }

    public class TitleBlockDefinition
    {
        internal TitleBlockDefinition(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public DrawingSketch Sketch { get; } = new DrawingSketch();
    }

    public class DrawingSketch
    {
        public TextBoxes TextBoxes { get; } = new TextBoxes();
    }

    public class TextBoxes : ItemList<TextBox>
    {
        /// <summary>
        /// A text box from formatted text; a &lt;Prompt&gt; element in it makes the box a prompted
        /// entry whose result each title block keeps.
        /// </summary>
        public TextBox AddFitted(Point2d Position, string FormattedText)
        {
            var box = new TextBox(Position.Copy(), FormattedText);
            items.Add(box);
            return box;
        }
    }

    public class TextBox
    {
        internal TextBox(Point2d position, string formattedText)
        {
            Position = position;
            FormattedText = formattedText;
        }

        public Point2d Position { get; }
        public string FormattedText { get; }

        /// <summary>
        /// The formatted text without its markup.
        /// </summary>
        public string Text
        {
            get { return Regex.Replace(FormattedText, "<[^>]*>", ""); }
        }

        internal bool IsPrompted
        {
            get { return FormattedText.Contains("<Prompt"); }
        }
    }

    public class TitleBlock
    {
        private readonly DrawingDocument drawing;
        internal readonly Dictionary<TextBox, string> results = new Dictionary<TextBox, string>();

        internal TitleBlock(DrawingDocument drawing, TitleBlockDefinition definition)
        {
            this.drawing = drawing;
            Definition = definition;
        }

        public TitleBlockDefinition Definition { get; }

        /// <summary>
        /// What the box shows: the entered result of a prompted box, else its text.
        /// </summary>
        public string GetResultText(TextBox DefinitionTextBox)
        {
            if (!Definition.Sketch.TextBoxes.items.Contains(DefinitionTextBox))
            {
                throw new ArgumentException("The text box is not part of this title block");
            }
            if (!DefinitionTextBox.IsPrompted)
            {
                return DefinitionTextBox.Text;
            }
            return results.TryGetValue(DefinitionTextBox, out string result) ? result : "";
        }

        public void SetPromptResultText(TextBox DefinitionTextBox, string PromptResultText)
        {
            if (!Definition.Sketch.TextBoxes.items.Contains(DefinitionTextBox) || !DefinitionTextBox.IsPrompted)
            {
                throw new ArgumentException("Not a prompted text box of this title block");
            }
            drawing.CheckModifiable();
            drawing.Change(this, () => results[DefinitionTextBox] = PromptResultText);
        }
    }
}
