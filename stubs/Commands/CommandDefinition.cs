// Stand-in for the general framework (LORVIVIO.Editor): menu definitions that show a command as a list of choices.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Describes how a command is shown in menus, toolbars and context menus.
    /// </summary>
    public abstract class CommandDefinition
    {
        #region Properties
        /// <summary>
        /// Gets the command this definition shows.
        /// </summary>
        public abstract SolvitraRoutedCommand Command { get; }

        /// <summary>
        /// Gets the name of this definition.
        /// </summary>
        public virtual String Name
        {
            get { return this.Command.Text; }
        }
        #endregion
    } // CommandDefinition

    /// <summary>
    /// Shows a command as a menu with one entry per item of <see cref="Items"/>, run with its CommandParameter.
    /// </summary>
    public abstract class DynamicMenuCommand : CommandDefinition
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="Command"/> property.
        /// </summary>
        private readonly SolvitraRoutedCommand _command;

        /// <summary>
        /// The private field used for the <see cref="Items"/> property.
        /// </summary>
        private readonly ObservableCollection<IDynamicMenuItem> _items = new ObservableCollection<IDynamicMenuItem>();
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DynamicMenuCommand"/> class.
        /// </summary>
        protected DynamicMenuCommand(SolvitraRoutedCommand command)
        {
            _command = command;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the command the entries run.
        /// </summary>
        public override SolvitraRoutedCommand Command
        {
            get { return _command; }
        }

        /// <summary>
        /// Gets the entries of the menu.
        /// </summary>
        public ObservableCollection<IDynamicMenuItem> Items
        {
            get { return _items; }
        }
        #endregion
    } // DynamicMenuCommand

    /// <summary>
    /// One entry of a <see cref="DynamicMenuCommand"/>.
    /// </summary>
    public interface IDynamicMenuItem : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Gets the parameter the command is run with when this entry is chosen.
        /// </summary>
        Object CommandParameter { get; }

        /// <summary>
        /// Gets the text shown for this entry.
        /// </summary>
        String Text { get; }
        #endregion
    } // IDynamicMenuItem

    /// <summary>
    /// Shows one command as a list of choices, each run with its <see cref="MultiCommandItem.CommandParameter"/>.
    /// </summary>
    public abstract class MultiCommand : CommandDefinition
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="Items"/> property.
        /// </summary>
        private readonly ObservableCollection<MultiCommandItem> _items = new ObservableCollection<MultiCommandItem>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the choices of this command.
        /// </summary>
        public ObservableCollection<MultiCommandItem> Items
        {
            get { return _items; }
        }
        #endregion
    } // MultiCommand

    /// <summary>
    /// One choice of a <see cref="MultiCommand"/>.
    /// </summary>
    public abstract class MultiCommandItem
    {
        #region Private Fields
        /// <summary>
        /// The definition this choice belongs to.
        /// </summary>
        private readonly MultiCommand _definition;

        /// <summary>
        /// The private field used for the <see cref="Text"/> property.
        /// </summary>
        private readonly String _text;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="MultiCommandItem"/> class.
        /// </summary>
        protected MultiCommandItem(MultiCommand definition, String text)
        {
            _definition = definition;
            _text = text;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the text shown for this choice.
        /// </summary>
        public String Text
        {
            get { return _text; }
        }

        /// <summary>
        /// Gets the description shown for this choice; by default the command's description.
        /// </summary>
        public virtual String Description
        {
            get { return _definition.Command.Description; }
        }

        /// <summary>
        /// Gets the parameter the command is run with when this choice is made.
        /// </summary>
        public abstract Object CommandParameter { get; }
        #endregion
    } // MultiCommandItem

    /// <summary>
    /// One choice of a <see cref="MultiCommand"/> run with a <see cref="MultiCommandParameter{T}"/> of its parameter.
    /// </summary>
    public class MultiCommandItem<T> : MultiCommandItem
    {
        #region Private Fields
        /// <summary>
        /// The typed parameter of this choice.
        /// </summary>
        private readonly T _parameter;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="MultiCommandItem{T}"/> class.
        /// </summary>
        public MultiCommandItem(MultiCommand definition, String text, T parameter)
            : base(definition, text)
        {
            _parameter = parameter;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the parameter the command is run with when this choice is made.
        /// </summary>
        public override Object CommandParameter
        {
            get { return new MultiCommandParameter<T>(_parameter); }
        }
        #endregion
    } // MultiCommandItem<T>

    /// <summary>
    /// The command parameter sent when a <see cref="MultiCommandItem{T}"/> is chosen.
    /// </summary>
    public class MultiCommandParameter<T>
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="ItemParameter"/> property.
        /// </summary>
        private readonly T _itemParameter;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="MultiCommandParameter{T}"/> class.
        /// </summary>
        public MultiCommandParameter(T itemParameter)
        {
            _itemParameter = itemParameter;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the parameter of the chosen item.
        /// </summary>
        public T ItemParameter
        {
            get { return _itemParameter; }
        }
        #endregion
    } // MultiCommandParameter<T>
} // LORVIVIO.Editor
