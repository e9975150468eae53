// Stand-in for Revit's API (Autodesk.Revit.ApplicationServices.Application: documents, shared-parameter file), written from the add-in's callers.
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        internal List<Document> m_documents = new List<Document>();
        public Creation.Application Create { get; } = new Creation.Application();
        public string SharedParametersFilename { get; set; } = "";
        // session options: the view background, whether analytical models are made, the discipline new views get
        public Color BackgroundColor { get; set; } = new Color(255, 255, 255);
        public bool IsStructuralAnalysisEnabled { get; set; } = true;
        public ViewDiscipline DefaultViewDiscipline { get; set; } = ViewDiscipline.Architectural;
        public IList<Document> Documents => m_documents.AsReadOnly();
        /// <summary>The shared-parameter file named by SharedParametersFilename, or null when there is none.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename)) return null;
            return new DefinitionFile(SharedParametersFilename);
        }
        /// <summary>A new project: read from the template file when it exists, else the stand-in's own template (levels, plan views, system types).</summary>
        public Document NewProjectDocument(string templateFileName)
        {
            bool tpl = templateFileName != null && File.Exists(templateFileName);
            var d = tpl ? Document.Read(this, templateFileName) : new Document(this, null);
            if (tpl) d.ResetPath(); else Template.Seed(d);
            m_documents.Add(d); return d;
        }
        public Document OpenDocumentFile(string path)
        {
            if (!File.Exists(path)) throw new Exceptions.ApplicationException("The file " + path + " does not exist.");
            var d = Document.Read(this, path); m_documents.Add(d); return d;
        }
    }
}
