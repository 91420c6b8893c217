using System.Linq;
using LORVIVIO.Project.View.Resources;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.View.Dialogs
{
    /// <summary>
    /// The window that picks the definition, name and location of a new project item.
    /// </summary>
    public class ItemAddSelectorWindow : SelectorWindow
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ItemAddSelectorWindow"/> class.
        /// </summary>
        public ItemAddSelectorWindow()
        {
            this.Title = SelectorWindowResources.AddItemTitle;
            this.MakeCollectionOptionsInvisible();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists the item definitions of every category of the project.
        /// </summary>
        public void SetDefinition(ProjectNode project)
        {
            this.SetDefinitions(project.GetDefinitionCategories().SelectMany(c => c.ItemDefinitions).ToList());
        }
        #endregion
    } // ItemAddSelectorWindow
} // LORVIVIO.Project.View.Dialogs
