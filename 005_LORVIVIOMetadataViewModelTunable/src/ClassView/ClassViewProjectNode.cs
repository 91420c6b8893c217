/*
 * Wraps a standard project node for the class view, exposing the project's constants, enumerations
 * and structures and passing its display text through. Each list read goes through the private
 * Definitions property, which asks the project to load its definitions before returning them, so
 * callers need no separate load step before reading any of the three lists.
 */
using System;
using System.Collections.Generic;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.ViewModel.Project;

namespace LORVIVIO.Metadata.ViewModel.ClassView
{
    /// <summary>
    /// A loaded standard project in the class view: its structures, enumerations and constants.
    /// </summary>
    public class ClassViewProjectNode
    {
        #region Fields
        private StandardProjectNode _project;
        #endregion

        #region Constructors
        public ClassViewProjectNode(StandardProjectNode project)
        {
            _project = project;
        }
        #endregion

        #region Properties
        public IReadOnlyList<IConstant> Constants
        {
            get { return Definitions.Constants; }
        }

        public IReadOnlyList<IEnumeration> Enumerations
        {
            get { return Definitions.Enumerations; }
        }

        public StandardProjectNode StandardProject
        {
            get { return _project; }
        }

        public IReadOnlyList<IStructure> Structures
        {
            get { return Definitions.Structures; }
        }

        public String Text
        {
            get { return _project.Text; }
        }

        private IDefinitionDictionary Definitions
        {
            get
            {
                // Runs on every read of the three lists, so a project whose definitions are not
                // yet loaded gets loaded on first access rather than when this node is built.
                _project.EnsureDefinitionsAreLoaded();
                return _project.MetadataDefinitions;
            }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.ClassView.ClassViewProjectNode {Class}
} // LORVIVIO.Metadata.ViewModel.ClassView {Namespace}
