// Stand-in for the general framework (LORVIVIO.Editor.Controls): attached focus properties.
using System;
using System.Windows;
using System.Windows.Input;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// Holds the attached dependency properties the controls share.
    /// </summary>
    public static class AttachedDependencyProperties
    {
        /// <summary>
        /// A focus scope that passes focus it receives on to the element last focused inside it, or its initial one.
        /// </summary>
        public static class EnhancedFocusScope
        {
            #region Fields
            /// <summary>
            /// Identifies the IsEnhancedFocusScope attached property.
            /// </summary>
            public static readonly DependencyProperty IsEnhancedFocusScopeProperty =
                DependencyProperty.RegisterAttached(
                    "IsEnhancedFocusScope",
                    typeof(Boolean),
                    typeof(EnhancedFocusScope),
                    new PropertyMetadata(false, OnIsEnhancedFocusScopeChanged));

            /// <summary>
            /// Identifies the InitialFocusedElement attached property.
            /// </summary>
            public static readonly DependencyProperty InitialFocusedElementProperty =
                DependencyProperty.RegisterAttached(
                    "InitialFocusedElement",
                    typeof(IInputElement),
                    typeof(EnhancedFocusScope),
                    new PropertyMetadata(null));

            /// <summary>
            /// Identifies the private attached property remembering the last focused element.
            /// </summary>
            private static readonly DependencyProperty LastFocusedElementProperty =
                DependencyProperty.RegisterAttached(
                    "LastFocusedElement",
                    typeof(WeakReference),
                    typeof(EnhancedFocusScope),
                    new PropertyMetadata(null));
            #endregion

            #region Methods
            /// <summary>
            /// Sets whether the element is an enhanced focus scope.
            /// </summary>
            public static void SetIsEnhancedFocusScope(DependencyObject element, Boolean value)
            {
                element.SetValue(IsEnhancedFocusScopeProperty, value);
            }

            /// <summary>
            /// Gets the element that receives focus the first time the scope is focused.
            /// </summary>
            public static IInputElement GetInitialFocusedElement(DependencyObject element)
            {
                return (IInputElement)element.GetValue(InitialFocusedElementProperty);
            }

            /// <summary>
            /// Sets the element that receives focus the first time the scope is focused.
            /// </summary>
            public static void SetInitialFocusedElement(DependencyObject element, IInputElement value)
            {
                element.SetValue(InitialFocusedElementProperty, value);
            }

            /// <summary>
            /// Hooks or unhooks the focus handler when the scope flag changes.
            /// </summary>
            private static void OnIsEnhancedFocusScopeChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
            {
                UIElement element = s as UIElement;
                if (element == null)
                {
                    return;
                }

                element.GotKeyboardFocus -= OnGotKeyboardFocus;
                if ((Boolean)e.NewValue)
                {
                    element.Focusable = true;
                    element.GotKeyboardFocus += OnGotKeyboardFocus;
                }
            }

            /// <summary>
            /// Remembers focus moving inside the scope and passes focus given to the scope on.
            /// </summary>
            private static void OnGotKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
            {
                UIElement scope = sender as UIElement;
                if (!Object.ReferenceEquals(e.NewFocus, scope))
                {
                    scope.SetValue(LastFocusedElementProperty, new WeakReference(e.NewFocus));
                    return;
                }

                WeakReference last = scope.GetValue(LastFocusedElementProperty) as WeakReference;
                IInputElement target = last == null ? null : last.Target as IInputElement;
                if (target == null)
                {
                    target = GetInitialFocusedElement(scope);
                }

                if (target != null && !Object.ReferenceEquals(target, scope))
                {
                    scope.Dispatcher.BeginInvoke(new Action(() => Keyboard.Focus(target)));
                }
            }
            #endregion
        } // EnhancedFocusScope
    } // AttachedDependencyProperties
} // LORVIVIO.Editor.Controls
