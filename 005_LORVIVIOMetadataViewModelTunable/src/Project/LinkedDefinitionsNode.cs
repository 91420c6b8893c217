using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Metadata.ViewModel.Project
{
    /// <summary>
    /// The core folder that lists the .psc files a standard project takes its definitions from.
    /// </summary>
    public sealed class LinkedDefinitionsNode : CoreFolderNode
    {
        #region Fields
        private StandardProjectNode _project;
        #endregion

        #region Constructors
        public LinkedDefinitionsNode(StandardProjectNode project)
            : base(project)
        {
            _project = project;
            Text = "Linked Definitions";
            IsExpandable = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists the files the first time the folder opens, since they load in the background.
        /// </summary>
        public override void BeforeExpand()
        {
            base.BeforeExpand();
            if (Items.Count > 0)
            {
                return;
            }

            _project.EnsureDefinitionsAreLoaded();
            IDefinitionDictionary definitions = _project.MetadataDefinitions;
            IEnumerable<String> files = definitions.Structures.Select(s => s.Filename)
                .Concat(definitions.Enumerations.Select(e => e.Filename))
                .Concat(definitions.Constants.Select(c => c.Filename))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase);
            foreach (String file in files)
            {
                AddChild(new FileNode(this, null) { Text = Path.GetFileName(file) });
            }

            IsExpandable = Items.Count > 0;
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Project.LinkedDefinitionsNode {Class}
} // LORVIVIO.Metadata.ViewModel.Project {Namespace}
