using System;
using System.Collections.Generic;

namespace LORVIVIO.Project.ViewModel.Definitions
{
    /// <summary>
    /// A named group of item definitions offered when adding a new item.
    /// </summary>
    public class ItemDefinitionCategory
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="ItemDefinitions"/> property.
        /// </summary>
        private readonly List<ProjectItemDefinition> _itemDefinitions = new List<ProjectItemDefinition>();
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ItemDefinitionCategory"/> class.
        /// </summary>
        public ItemDefinitionCategory(string name)
        {
            Name = name;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the category name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the item definitions of the category.
        /// </summary>
        public IReadOnlyList<ProjectItemDefinition> ItemDefinitions
        {
            get { return _itemDefinitions; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Adds an item definition to the category.
        /// </summary>
        public void AddItemDefinition(ProjectItemDefinition definition)
        {
            _itemDefinitions.Add(definition);
        }
        #endregion // Methods
    } // ItemDefinitionCategory
} // LORVIVIO.Project.ViewModel.Definitions
