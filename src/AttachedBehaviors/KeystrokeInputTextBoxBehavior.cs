/*
 * Turns each key press in the attached TextBox into a readable shortcut text: the held modifier
 * names, each followed by "+", then the pressed key's name, with any trailing "+" removed.
 * OnAttached hooks PreviewKeyDown and PreviewKeyUp, and OnDetaching unhooks them from the same
 * cached TextBox. Both handlers mark the key events handled, so the text comes only from the
 * behavior and not from ordinary typing. Keys whose enum name contains "Oem" are turned into the
 * character the current keyboard layout gives, using the user32 functions declared here.
 */
using System;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Runtime.InteropServices;
using WPFElementsRes.Properties;
using NeverTranslateNS;

namespace WPFPropertiesPanel.AttachedBehaviors
{
    /// <summary>
    /// This behavior is attached to Textbox to record Key pressed in textbox and disaply it in required format. 
    /// </summary>
    public class KeystrokeInputTextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Kept from AssociatedObject so that OnDetaching removes the handlers from the same
        /// TextBox they were added to.
        /// </summary>
        private TextBox _attachedTextBox;

        #region Imports DLL Functions and their required enumerations

        /// <summary>
        /// Conversion modes for MapVirtualKey; GetCharFromKey only uses MAPVK_VK_TO_VSC, which
        /// turns a virtual-key code into a scan code.
        /// </summary>
        public enum MapType : uint
        {
            MAPVK_VK_TO_VSC = 0x00,
            MAPVK_VSC_TO_VK = 0x01,
            MAPVK_VK_TO_CHAR = 0x02,
            MAPVK_VSC_TO_VK_EX = 0x03,
        }
        /// <summary>
        /// Win32 call that translates a virtual key, its scan code and a 256-byte keyboard state
        /// into UTF-16 characters in pwszBuff, and returns how many characters were written.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int ToUnicode(
            uint wVirtKey,
            uint wScanCode,
            byte[] lpKeyState,
            [Out, MarshalAs(UnmanagedType.LPWStr)]
            StringBuilder pwszBuff,
            int cchBuff,
            uint wFlags);

        /// <summary>
        /// Fills the 256-byte array with the current up/down and toggle state of every virtual key.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        public static extern uint MapVirtualKey(uint uCode, MapType uMapType);

        #endregion

        /// <summary>
        /// Called after the Behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            _attachedTextBox = AssociatedObject;             
            _attachedTextBox.PreviewKeyDown += OnAttachedTextBoxPreviewKeyDown;
            _attachedTextBox.PreviewKeyUp += OnAttachedTextBoxPreviewKeyUp;
            base.OnAttached();
        }

        /// <summary>
        /// Called when the Behavior is detaching from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        protected override void OnDetaching()
        {
            _attachedTextBox.PreviewKeyDown -= OnAttachedTextBoxPreviewKeyDown;
            _attachedTextBox.PreviewKeyUp -= OnAttachedTextBoxPreviewKeyUp;
            base.OnDetaching();
        }

        //Check for Modifier key to ignore
        private bool IsModifierKey(Key akey)
        {
            // Covers both the left and right variants of Alt, Ctrl and Shift, plus both Windows
            // keys.
            return akey == Key.LeftAlt || akey == Key.RightAlt || akey == Key.LeftCtrl ||
                   akey == Key.RightCtrl || akey == Key.LeftShift || akey == Key.RightShift || akey == Key.LWin || akey == Key.RWin;
        }
        // Delegate procedure for PreviewKeyDown event raised on attached Textbox
        private void OnAttachedTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marks the key handled so the TextBox does not process it; the text below replaces
            // its content on every key down.
            e.Handled = true;
            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
            // Alt+F is read as F.
            var key = (e.Key == Key.System ? e.SystemKey : e.Key);
            var modifierKeys = e.KeyboardDevice.Modifiers;
            // For Ctrl+Shift+A this gives the Ctrl text, "+", the Shift text, "+", and then "A".
            var totalKeystring = ModifierKeyString(modifierKeys);
            totalKeystring += Keystring(key);
            // Pressing only a modifier leaves a prefix that ends in "+", because Keystring returns
            // an empty string for it; the trim removes that last "+".
            _attachedTextBox.Text = totalKeystring.TrimEnd('+');
        }

        //Converts modifier key to Display string 
        private string ModifierKeyString(ModifierKeys modifier)
        {
            // The prefix order is always Alt, Ctrl, Shift, Win, whatever order the keys were
            // pressed in.
            var totalKeystring = string.Empty;
            if (modifier.HasFlag(ModifierKeys.Alt))
            {
                totalKeystring += Resources.IDS_Keystroke_Alt + NeverTranslateClass.NeverTranslate("+");
            }
            if (modifier.HasFlag(ModifierKeys.Control))
            {
                totalKeystring += Resources.IDS_Keystroke_Ctrl + NeverTranslateClass.NeverTranslate("+");
            }
            if (modifier.HasFlag(ModifierKeys.Shift))
            {
                totalKeystring += Resources.IDS_Keystroke_Shift + NeverTranslateClass.NeverTranslate("+");
            }
            if (modifier.HasFlag(ModifierKeys.Windows))
            {
                totalKeystring += Resources.IDS_Keystroke_Win + NeverTranslateClass.NeverTranslate("+");
            }
            return totalKeystring;
        }

        //Converts Keys to display string
        private string Keystring(Key akey)
        {
            switch (akey)
            {
                case Key.Pause:
                    return Resources.IDS_Keystroke_Pause;
                case Key.LWin:
                case Key.RWin:
                    return Resources.IDS_Keystroke_Win;
                case Key.LeftShift:
                case Key.RightShift:
                case Key.LeftCtrl:
                case Key.RightCtrl:
                case Key.LeftAlt:
                case Key.RightAlt:
                    return string.Empty;
                case Key.Capital:
                    return Resources.IDS_Keystroke_Capital;
                case Key.PageDown:
                    return Resources.IDS_Keystroke_PageDown;
                case Key.Snapshot:
                    return Resources.IDS_Keystroke_PrintSceen;
                default:
                    // OEM keys such as punctuation show the character the active layout produces
                    // instead of enum names like "OemComma".
                    if (akey.ToString().Contains(NeverTranslateClass.NeverTranslate("Oem")))
                    {
                        return GetCharFromKey(akey).ToString();
                    }
                    // For D0 to D9 the virtual-key code equals the character code of '0' to '9',
                    // so those keys show "5" instead of "D5".
                    var charKey = (char)KeyInterop.VirtualKeyFromKey(akey);
                    if (char.IsDigit(charKey))
                    {
                        return charKey.ToString();
                    }
                    // Any other key shows its enum name, for example "F5" or "A".
                    return akey.ToString();
            }
        }

        // Delegate procedure for PreviewKeyUp event raised on attached Textbox
        private void OnAttachedTextBoxPreviewKeyUp(object sender, KeyEventArgs e)
        {
            //Nothing to do here
            e.Handled = true;
        }

        //Returns character for a given Key
        public static char GetCharFromKey(Key key)
        {
            // Returned unchanged when ToUnicode produces no character.
            char ch = '\0';

            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            const int unicodeBufferLength = 0x02;
            const int virtualKeyCTRL = 0x11;
            byte[] keyboardState = new byte[256];
            GetKeyboardState(keyboardState);
            // Clears the Ctrl state, so that a held Ctrl does not turn the key into a control
            // character.
            keyboardState[virtualKeyCTRL] = 0;
            var scanCode = MapVirtualKey((uint)virtualKey, MapType.MAPVK_VK_TO_VSC);

            var bufferCharKey = new StringBuilder(unicodeBufferLength);
            // A flags value of 0 asks for the default translation.
            var result = ToUnicode((uint)virtualKey, scanCode, keyboardState, bufferCharKey, bufferCharKey.Capacity,0);

            // A result of 1 is one character; 0 means no translation; -1 is a dead key, and both
            // leave '\0'; more than one character returns only the first.
            switch (result)
            {
                case 1:
                    {
                        ch = bufferCharKey[0];
                        break;
                    }
                case 0:
                    {
                        break;
                    }
                case -1:
                    {
                        break;
                    }
                default:
                    {
                        ch = bufferCharKey[0];
                        break;
                    }
            }
            return ch;
        }
    }
}
