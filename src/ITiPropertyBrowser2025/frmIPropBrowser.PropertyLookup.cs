/*
 * Works out which Inventor property sets the dialog should show for the current selection, then
 * reads and writes values for them. GetTargetPropertySets picks the owning property sets from the
 * active document type, the selection, the drawingRadio option and the selection priority.
 * GetPropertyValue then resolves one dialog label against those sets. It first computes special
 * values (mass, appearance, material, file path parts, read-only flag), then tries the model state
 * table, then falls back to the stored iProperty. BuildPropertyTable turns the model state table
 * into a DataTable keyed by member name, which GetPropertyValue and TryGetColumnValue query.
 * TrySetColumnValue writes straight into the table's cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ITiPropertyBrowser2025;
using ITiPropertyBrowser2025.Properties;

namespace ITiPropertyBrowser2025

{
    public partial class frmIPropBrowser : Form
    {
        /// <summary>
        /// Returns the property sets the dialog should edit, or null when no single target can be
        /// chosen. The default is the active edit document's sets, and the selection branches below
        /// override it. For example, one part occurrence selected in an assembly yields that part
        /// file's sets. A selected section view in a drawing yields null.
        /// </summary>
        private Inventor.PropertySets GetTargetPropertySets ( )
    {
        Inventor.PropertySets result;
        // With no edit document there is nothing to browse, so the method returns null before
        // touching the selection.
        if ( this.inventorApp.ActiveEditDocument == null )
    {
        return null;
    }
        // The selection is read from the top-level active document, while the default target comes
        // from the edit document. A single selection that matches none of the branches below
        // therefore still yields the edit document's sets.
        Inventor.SelectSet selectSet = this.inventorApp.ActiveDocument.SelectSet;
        result = this.inventorApp.ActiveEditDocument.PropertySets;
        // A multiple selection has no single owner, so the dialog gets null rather than one of the
        // selected items' sets.
        if ( selectSet.Count > 1 )
    {
        return null;
    }
        if ( selectSet.Count == 1 )
    {
        if ( this.inventorApp.ActiveDocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject )
        {
            // Inventor collections are 1-based, so index 1 is the only selected object here.
            if ( selectSet[ 1 ] is Inventor.ComponentOccurrence )
            {
                Inventor.ComponentOccurrence componentOccurrence = ( Inventor.ComponentOccurrence ) ( selectSet[ 1 ] );
                try
                {
                    // A virtual component has no file of its own, so its property sets are read
                    // from the virtual definition instead of a document.
                    if ( !( componentOccurrence.Definition is Inventor.VirtualComponentDefinition ) )
                    {
                        result = ( ( Inventor.Document ) ( componentOccurrence.Definition.Document ) ).PropertySets;
                    }
                    else
                    {
                        result = ( ( Inventor.VirtualComponentDefinition ) ( componentOccurrence.Definition ) ).PropertySets;
                    }
                }
                catch
                {
                    // A failure while reaching the occurrence's definition yields null, not the
                    // assembly's own sets, so the dialog does not silently show the wrong
                    // document.
                    result = null;
                }
            }
            else
            {
                // Under body selection priority, a body picked inside an assembly arrives as a
                // proxy. Its parent occurrence identifies the part whose sets are returned. A
                // proxy whose parent is not an occurrence keeps the edit document's sets.
                if ( this.inventorApp.ActiveDocument.SelectionPriority == Inventor.SelectionPriorityEnum.kBodySelectionPriority )
                {
                    if ( selectSet[ 1 ] is Inventor.SurfaceBodyProxy )
                    {
                        Inventor.SurfaceBodyProxy surfaceBodyProxy = ( Inventor.SurfaceBodyProxy ) ( selectSet[ 1 ] );
                        if ( surfaceBodyProxy.Parent is Inventor.ComponentOccurrence )
                        {
                            return ( ( Inventor.Document ) ( ( ( Inventor.ComponentOccurrence ) ( surfaceBodyProxy.Parent ) ).Definition.Document ) ).PropertySets;
                        }
                    }
                }
                else
                {
                    // Under component selection priority, a selected part feature is resolved
                    // through its parent definition to the part document.
                    if ( this.inventorApp.ActiveDocument.SelectionPriority == Inventor.SelectionPriorityEnum.kComponentSelectionPriority )
                    {
                        if ( selectSet[ 1 ] is Inventor.PartFeature )
                        {
                            return ( ( Inventor.Document ) ( ( ( Inventor.PartFeature ) ( selectSet[ 1 ] ) ).Parent.Document ) ).PropertySets;
                        }
                    }
                }
            }
        }
        else
        {
            if ( this.inventorApp.ActiveDocumentType == Inventor.DocumentTypeEnum.kDrawingDocumentObject )
            {
                // Only with drawingRadio checked does a drawing selection redirect to a model.
                // When it is unchecked, the drawing's own edit-document sets are kept.
                if ( this.drawingRadio.Checked )
                {
                    Inventor.Document document2 = null;
                    if ( selectSet[ 1 ] is Inventor.DrawingView )
                    {
                        Inventor.DrawingView drawingView = ( Inventor.DrawingView ) ( selectSet[ 1 ] );
                        // Section views return null instead of their referenced model.
                        if ( drawingView.ViewType == Inventor.DrawingViewTypeEnum.kSectionDrawingViewType )
                        {
                            return null;
                        }
                        document2 = ( Inventor.Document ) ( drawingView.ReferencedDocumentDescriptor.ReferencedDocument );
                    }
                    else
                    {
                        // For anything other than a view, the drawing itself is the fallback
                        // target. A component found by GetSelectedComponent replaces it with the
                        // component's document. A virtual occurrence returns its own sets
                        // immediately, because it has no document to assign.
                        document2 = this.inventorApp.ActiveDocument;
                        object selectedComponent = this.GetSelectedComponent();
                        if ( selectedComponent != null )
                        {
                            Inventor.AssemblyComponentDefinition assemblyComponentDefinition = ( selectedComponent as Inventor.AssemblyComponentDefinition );
                            if ( assemblyComponentDefinition != null )
                            {
                                document2 = ( Inventor.Document ) ( assemblyComponentDefinition.Document );
                                result = document2.PropertySets;
                            }
                            else
                            {
                                Inventor.ComponentOccurrence componentOccurrence2 = ( selectedComponent as Inventor.ComponentOccurrence );
                                if ( componentOccurrence2 != null )
                                {
                                    try
                                    {
                                        if ( !( componentOccurrence2.Definition is Inventor.VirtualComponentDefinition ) )
                                        {
                                            document2 = ( ( Inventor.Document ) ( componentOccurrence2.Definition.Document ) );
                                            result = document2.PropertySets;
                                        }
                                        else
                                        {
                                            return ( ( Inventor.VirtualComponentDefinition ) ( componentOccurrence2.Definition ) ).PropertySets;
                                        }
                                    }
                                    catch
                                    {
                                        return null;
                                    }
                                }
                            }
                        }
                    }
                    // All non-returning drawing paths converge here, so document2 alone decides
                    // the result. The assignments made just above are repeated with the same
                    // value.
                    if ( document2 == null )
                    {
                        result = null;
                    }
                    else
                    {
                        result = document2.PropertySets;
                    }
                }
            }
        }
    }
        else
    {
        // With nothing selected, a drawing in drawingRadio mode targets the model of a view on the
        // active sheet. Every other case keeps the edit document's sets.
        if ( this.inventorApp.ActiveDocumentType == Inventor.DocumentTypeEnum.kDrawingDocumentObject )
        {
            if ( this.drawingRadio.Checked )
            {
                Inventor.Sheet activeSheet = ( ( Inventor.DrawingDocument ) ( this.inventorApp.ActiveDocument ) ).ActiveSheet;
                // The first view on the sheet decides the target. For a sheet holding two views of
                // different models, the first view's model is used and a sheet without views gives
                // null.
                if ( activeSheet.DrawingViews.Count > 0 )
                {
                    Inventor.Document document2 = ( Inventor.Document ) ( activeSheet.DrawingViews[ 1 ].ReferencedDocumentDescriptor.ReferencedDocument );
                    if ( document2 == null )
                    {
                        result = null;
                    }
                    else
                    {
                        result = document2.PropertySets;
                    }
                }
                else
                {
                    result = null;
                }
            }
        }
    }
        return result;
    }

        /// <summary>
        /// Searches every property set for a property whose name matches case-insensitively through
        /// ToUpper, and returns null when none matches.
        /// </summary>
        private Inventor.Property FindProperty ( Inventor.PropertySets propertySets , string propertyName )
    {
        Inventor.Property property = null;
        foreach ( Inventor.PropertySet item in propertySets )
    {
        foreach ( Inventor.Property property2 in item )
        {
            // The loops never stop early, so when several sets hold the same name, the match in
            // the last set enumerated is returned.
            if ( property2.Name.ToUpper() == propertyName.ToUpper() )
            {
                property = property2;
            }
        }
    }
        return property;
    }

        /// <summary>
        /// True for an absolute http or https address, or for a string naming an existing directory
        /// or file on disk.
        /// </summary>
        private static bool IsExistingPathOrUri ( string path )
    {
        Uri uri;
        // Web addresses are accepted by their scheme alone, with no request made. Any other scheme
        // is only accepted if the raw string also passes the directory or file existence check.
        return ( Uri.TryCreate( path , UriKind.Absolute , out uri ) && ( uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps ) ) || Directory.Exists( path ) || File.Exists( path );
    }

        /// <summary>
        /// Returns the value shown for one dialog label. Special labels (mass, appearance,
        /// material, file name, folder, full path, read-only) are computed. Other labels come from
        /// the variant table row named by memberName, or else from the stored property. Any exception
        /// is swallowed and yields null. expression is only filled for properties whose formula
        /// starts with the expected prefix.
        /// </summary>
        private object GetPropertyValue ( Inventor.PropertySets propsets , string label , string memberName , DataTable dynPropTable , out string expression )
    {
        object result = null;
        // expression stays empty unless a stored property is found with a formula of the expected
        // prefix, so callers can test it for length.
        expression = "";
        try
    {
        if ( propsets != null )
        {
            string text = label;
            // Dialog labels are translated to internal names first. Every comparison below and the
            // final FindProperty call use the mapped name, and unmapped labels are used as they
            // are.
            if ( InventorIProperties.DialogLabelToInternalName.ContainsKey( label ) )
            {
                text = InventorIProperties.DialogLabelToInternalName[ label ];
            }
            Inventor.Document document = null;
            // When the sets' parent is not a Document, every computed branch is skipped and only
            // the stored property lookup below runs.
            if ( propsets.Parent is Inventor.Document )
            {
                document = ( ( Inventor.Document ) ( propsets.Parent ) );
            }
            if ( document != null )
            {
                if ( text == StringTable.GetString( 28853 ) )
                {
                    if ( document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject )
                    {
                        // For an assembly, mass is computed only when massCheckBox is ticked;
                        // otherwise the fixed StringTable entry 28847 is shown. An empty mass
                        // string becomes the translated placeholder from entry 28840.
                        if ( this.massCheckBox.Checked == true )
                        {
                            string mass = MassFromDocument( document , false , false );
                            if ( mass.Length > 0 )
                            {
                                return mass;
                            }
                            else
                            {
                                return IT2023Translate.Translator.Translate( StringTable.GetString( 28840 ) , 21 , "" , "" );
                            }
                        }
                        else
                        {
                            return StringTable.GetString( 28847 );
                        }
                    }
                    else
                    {
                        if ( document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject )
                        {
                            // A part is gated by massCheckBox only while an assembly is active.
                            // When the part itself is the active document, its mass is always
                            // computed.
                            if ( this.inventorApp.ActiveDocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject )
                            {
                                if ( this.massCheckBox.Checked == true )
                                {
                                    string mass = MassFromDocument( document , false , false );
                                    if ( mass.Length > 0 )
                                    {
                                        return mass;
                                    }
                                    else
                                    {
                                        return IT2023Translate.Translator.Translate( StringTable.GetString( 28840 ) , 21 , "" , "" );
                                    }
                                }
                                else
                                {
                                    return StringTable.GetString( 28847 );
                                }
                            }
                            else
                            {
                                string mass = MassFromDocument( document , false , false );
                                if ( mass.Length > 0 )
                                {
                                    return mass;
                                }
                                else
                                {
                                    return IT2023Translate.Translator.Translate( StringTable.GetString( 28840 ) , 21 , "" , "" );
                                }
                            }
                        }
                        else
                        {
                            // Document types other than assembly and part get the translated
                            // placeholder instead of a mass.
                            return IT2023Translate.Translator.Translate( StringTable.GetString( 28840 ) , 21 , "" , "" );
                        }
                    }
                }
                else
                {
                    if ( text == StringTable.GetString( 28835 ) )
                    {
                        // The appearance comes from the occurrence itself when exactly one
                        // occurrence is selected in an active assembly. That override is reported
                        // for part occurrences only, and other occurrences get the placeholder.
                        Inventor.SelectSet selectSet = this.inventorApp.ActiveDocument.SelectSet;
                        if ( selectSet.Count == 1 && selectSet[ 1 ] is Inventor.ComponentOccurrence && this.inventorApp.ActiveDocument.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject )
                        {
                            Inventor.ComponentOccurrence componentOccurrence = ( Inventor.ComponentOccurrence ) ( selectSet[ 1 ] );
                            if ( componentOccurrence.DefinitionDocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject )
                            {
                                return componentOccurrence.Appearance.DisplayName;
                            }
                            else
                            {
                                return IT2023Translate.Translator.Translate( StringTable.GetString( 28840 ) , 21 , "" , "" );
                            }
                        }
                        else
                        {
                            // Without such a selection, a part reports its active appearance and
                            // an assembly the placeholder. Any other type falls through to the
                            // stored property lookup.
                            if ( document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject )
                            {
                                return ( document as Inventor.PartDocument ).ActiveAppearance.DisplayName;
                            }
                            else
                            {
                                if ( document.DocumentType == Inventor.DocumentTypeEnum.kAssemblyDocumentObject )
                                {
                                    return IT2023Translate.Translator.Translate( StringTable.GetString( 28840 ) , 21 , "" , "" );
                                }
                            }
                        }
                    }
                    else
                    {
                        if ( text == StringTable.GetString( 28828 ) )
                        {
                            if ( document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject )
                            {
                                object obj;
                                // For a part, a string from the model state table row for
                                // memberName wins over the part's active material. A missing row,
                                // a missing column or a non-string cell such as DBNull falls back
                                // to ActiveMaterial.
                                string text3 = this.TryGetColumnValue( document , dynPropTable , memberName , StringTable.GetString( 28828 ) , out obj ) && obj is string ? ( ( string ) ( obj ) ) : ( document as Inventor.PartDocument ).ActiveMaterial.DisplayName;
                                // A material equal to StringTable entry 28823 is replaced by the
                                // translated entry 28815. Any other name is returned unchanged.
                                if ( text3 == StringTable.GetString( 28823 ) )
                                {
                                    return IT2023Translate.Translator.Translate( StringTable.GetString( 28815 ) , 28 , "" , "" );
                                }
                                else
                                {
                                    return text3;
                                }
                            }
                            else
                            {
                                // Drawings get the placeholder. Assemblies match neither branch
                                // and fall through to the stored property lookup.
                                if ( document.DocumentType == Inventor.DocumentTypeEnum.kDrawingDocumentObject )
                                {
                                    return IT2023Translate.Translator.Translate( StringTable.GetString( 28840 ) , 21 , "" , "" );
                                }
                            }
                        }
                        else
                        {
                            // These path labels are compared against translated strings, so they
                            // match only when the mapped label equals the translation in the
                            // current language.
                            if ( text == IT2023Translate.Translator.Translate( StringTable.GetString( 28806 ) , 25 , "" , "" ) )
                            {
                                // A document whose FullFileName does not exist on disk, for
                                // example one never saved, yields an empty string rather than a
                                // partial path.
                                if ( File.Exists( document.FullFileName ) )
                                {
                                    return Path.GetFileName( document.FullFileName );
                                }
                                else
                                {
                                    return "";
                                }
                            }
                            else
                            {
                                if ( text == IT2023Translate.Translator.Translate( StringTable.GetString( 28784 ) , 26 , "" , "" ) )
                                {
                                    if ( File.Exists( document.FullFileName ) )
                                    {
                                        return Path.GetDirectoryName( document.FullFileName );
                                    }
                                    else
                                    {
                                        return "";
                                    }
                                }
                                else
                                {
                                    if ( text == IT2023Translate.Translator.Translate( StringTable.GetString( 28778 ) , 27 , "" , "" ) )
                                    {
                                        if ( File.Exists( document.FullFileName ) )
                                        {
                                            return document.FullFileName;
                                        }
                                        else
                                        {
                                            return "";
                                        }
                                    }
                                    else
                                    {
                                        if ( text == IT2023Translate.Translator.Translate( StringTable.GetString( 28763 ) , 29 , "" , "" ) )
                                        {
                                            // The read-only label returns a bool taken from the
                                            // file's attributes. An exception raised here is
                                            // caught by the outer handler and gives null.
                                            FileInfo fileInfo = new FileInfo( document.FullFileName );
                                            if ( ( fileInfo.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // Any other label is looked up in the model state
                                            // table for a named member. A found cell is returned
                                            // as it is, which is DBNull.Value when that member
                                            // left the cell empty.
                                            if ( !string.IsNullOrEmpty( memberName ) )
                                            {
                                                object obj2;
                                                if ( this.TryGetColumnValue( document , dynPropTable , memberName , text , out obj2 ) )
                                                {
                                                    return obj2;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The stored property is the fallback for any label not answered above, including
            // computed labels whose branch matched no document type.
            Inventor.Property property = this.FindProperty( propsets , text );
            if ( property != null )
            {
                if ( property.Expression != null )
                {
                    // Only formulas starting with StringTable entry 28743 are reported through
                    // expression. Other expressions leave it empty.
                    if ( property.Expression.StartsWith( StringTable.GetString( 28743 ) ) )
                    {
                        expression = property.Expression;
                    }
                }
                // Value is read after expression is set, so if reading Value throws, the caller
                // can see a filled expression with a null result.
                result = property.Value;
            }
        }
    }
    catch ( Exception )
    {
    }
        // The catch assigns nothing, so any exception yields null here.
        return result;
    }

        /// <summary>
        /// Builds one row per variant, keyed by the first table column heading, with one column per
        /// browsed property. It returns null when the document has no variant table or has more
        /// members (rows) than the configured maximum. Two properties mapping to the same header
        /// would make Columns.Add throw.
        /// </summary>
        private DataTable BuildPropertyTable ( Inventor.Document document2 )
    {
        if (this.TryGetModelStates(document2, out Inventor.ModelStates ms))
        {
            Inventor.ModelStateTable modelStateTable = ms.ModelStateTable;
            if (modelStateTable != null)
            {
                DataTable dt = new DataTable();
                // The first table column's heading becomes the string primary key.
                // TryGetColumnValue relies on this to find rows with Rows.Find(memberName).
                DataColumn dataColumn = dt.Columns.Add(modelStateTable.TableColumns[1].Heading, typeof(string));
                dt.PrimaryKey = new DataColumn[] { dataColumn };
                using (List<iPropInfo>.Enumerator enumerator = this.PropertyInfos.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string iPropName = enumerator.Current.iPropName;
                        string text = iPropName;

                        if (InventorIProperties.DialogLabelToInternalName.ContainsKey(iPropName))
                        {
                            text = InventorIProperties.DialogLabelToInternalName[iPropName];
                        }

                        string text2;
                        if (InventorIProperties.InternalNameToColumnheader.ContainsKey(text))
                        {
                            text2 = InventorIProperties.InternalNameToColumnheader[text];
                        }
                        else
                        {
                            // A property without a mapped header gets its internal name plus
                            // StringTable entry 28729 as the column name.
                            text2 = text + StringTable.GetString(28729);
                        }
                        dt.Columns.Add(text2, typeof(object));
                    }
                }

                int rowCount = modelStateTable.TableRows.Count;
                int columnCount = modelStateTable.TableColumns.Count;
                // The size check runs only after the columns are built. For example, with three
                // rows and a MaxExemplare of 2 the method returns null.
                int maxMembers = Settings.Default.MaxExemplare;
                // The limit counts members, which are the table's rows.
                if (rowCount > maxMembers)
                {
                    return null;
                }

                // Only table columns whose heading matches a DataTable column are copied. This
                // includes column 1, because its heading was added as the key column.
                List<int> list = new List<int>();
                for (int num3 = 1; num3 <= columnCount; num3++)
                {
                    if (dt.Columns.Contains(modelStateTable.TableColumns[num3].Heading))
                    {
                        list.Add(num3);
                    }
                }

                for (int num4 = 1; num4 <= rowCount; num4++)
                {
                    Inventor.ModelStateTableRow modelStateTableRow = modelStateTable.TableRows[num4];
                    DataRow dataRow = dt.NewRow();
                    foreach (int num5 in list)
                    {
                        Inventor.ModelStateTableColumn modelStateTableColumn = modelStateTable.TableColumns[num5];
                        // Cells that are not valid are skipped and keep DBNull in the DataTable.
                        if (modelStateTableRow[modelStateTableColumn.Index].IsValid == true)
                        {
                            dataRow[modelStateTableColumn.Heading] = modelStateTableRow[modelStateTableColumn.Index].Value;
                        }
                    }
                    dt.Rows.Add(dataRow);
                }

                // Columns left DBNull in every row are removed. With zero table rows every column,
                // the key column included, counts as empty, so an empty table with no columns is
                // returned.
                List<DataColumn> list2 = new List<DataColumn>();
                foreach (DataColumn dataColumn2 in dt.Columns.Cast<DataColumn>())
                {
                    bool flag = true;
                    foreach (DataRow dataRow2 in dt.Rows.Cast<DataRow>())
                    {
                        if (!(dataRow2[dataColumn2] is DBNull))
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        list2.Add(dataColumn2);
                    }
                }

                using (List<DataColumn>.Enumerator enumerator3 = list2.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        DataColumn column = enumerator3.Current;
                        dt.Columns.Remove(column);
                    }
                }
                return dt;
            }
        }
        return null;
    }

        /// <summary>
        /// Looks up one cell of the DataTable built by BuildPropertyTable. It returns true when
        /// both the column and the member's row exist, whatever the cell holds. A null table, a
        /// missing column or row, or any exception gives false with result null.
        /// </summary>
        private bool TryGetColumnValue ( Inventor.Document originaldocument , DataTable dynPropTable , string memberName , string prop_name , out object result )
    {
        bool flag=false;
        result = null;
        try
        {
            if ( dynPropTable != null )
            {
                string text;
                if ( InventorIProperties.InternalNameToColumnheader.ContainsKey( prop_name ) )
                {
                    text = InventorIProperties.InternalNameToColumnheader[ prop_name ];
                }
                else
                {
                    // The column name is built from the mapping or from the name plus StringTable
                    // entry 28723, mirroring the header scheme used when the table was built.
                    text = prop_name + StringTable.GetString( 28723 );
                }
                if ( dynPropTable.Columns.Contains( text ) )
                {
                    // Rows.Find searches the primary key column, that is the first model state
                    // table column.
                    DataRow dataRow = dynPropTable.Rows.Find( memberName );
                    if ( dataRow != null )
                    {
                        result = dataRow[ text ];
                        flag = true;
                    }
                }
            }
        }
        catch
        {
        }
        return flag;
    }

        /// <summary>
        /// Writes value as a string into the model state table column for prop_name. A non-empty
        /// memberName writes only the row whose MemberName equals it, and an empty memberName
        /// writes every row. It returns false if no model states are found, if the column lookup
        /// fails, or if any write fails.
        /// </summary>
        private bool TrySetColumnValue ( Inventor.Document originaldocument , string memberName , string prop_name , object value )
    {
        bool result = false;
        try
        {
            string text;
            if (InventorIProperties.InternalNameToColumnheader.ContainsKey(prop_name))
            {
                text = InventorIProperties.InternalNameToColumnheader[prop_name];
            }
            else
            {
                text = prop_name + StringTable.GetString(28675);
            }
            if (this.TryGetModelStates(originaldocument, out Inventor.ModelStates mst))
            {
                Inventor.ModelStateTable modelStateTable = mst.ModelStateTable;
                // The column is fetched by heading. If that fails, the outer catch returns false
                // and no cell is written.
                Inventor.ModelStateTableColumn modelStateTableColumn = modelStateTable.TableColumns[text];
                // The result starts true only for the write-all case. For one member it stays
                // false until the matching row is written.
                result = string.IsNullOrEmpty(memberName);
                for (int i = 1; i <= modelStateTableColumn.Count; i++)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(memberName))
                        {
                            // The first row whose MemberName matches is written and the method
                            // returns at once. If no row matches, the loop ends and false is
                            // returned.
                            if (modelStateTable.TableRows[i].MemberName != memberName)
                            {
                                continue;
                            }
                            modelStateTableColumn[i].Value = value.ToString();
                            return true;
                        }
                        // In the write-all case, a failing cell sets false but the loop goes on.
                        // For example, with four rows where row 3 fails, rows 1, 2 and 4 are
                        // written and the method returns false.
                        modelStateTableColumn[i].Value = value.ToString();
                    }
                    catch
                    {
                        result = false;
                    }
                }
            }
        }
        catch
        {
            result = false;
        }
        return result;
    }

        /// <summary>
        /// Depth-first search through the browser tree that stores the first selected node, in
        /// pre-order, into browserNodeFound. Callers must pass null to start a search, because a
        /// non-null value returns at once.
        /// </summary>
        private void FindSelectedBrowserNode ( Inventor.BrowserNodesEnumerator browserNodesEnumerator , ref Inventor.BrowserNode browserNodeFound )
    {
        if ( browserNodeFound != null )
    {
        return;
    }
        foreach ( Inventor.BrowserNode browserNode in browserNodesEnumerator )
    {
        if ( browserNode.Selected )
        {
            browserNodeFound = browserNode;
            return;
        }
        // After each child subtree is searched, the found check stops the remaining siblings from
        // being visited.
        this.FindSelectedBrowserNode( browserNode.BrowserNodes , ref browserNodeFound );
        if ( browserNodeFound != null )
        {
            return;
        }
    }
    }
    }
}
