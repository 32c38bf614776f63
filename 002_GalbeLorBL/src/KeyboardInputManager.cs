/*
 * WPF input filters for text and password boxes. Each TextChanged handler reads only the first
 * TextChange in the event, removes inserted text that breaks its rule, and moves the caret to the
 * end after rewriting the box. The general box accepts letters, digits, ':', '-', '/' and space,
 * and the password box also forces upper case. The decimal box keeps digits and a single point.
 * The masked box keeps a dotted IPv4-style form with each part capped at 255. The IsValid methods
 * fill an empty box with a default, and for the masked box they also complete and normalise the
 * address.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace GalbeLor.BL
{
    public static class KeyboardInputManager
    {
        /// <summary>
        /// Char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII ones.
        /// </summary>
        private static bool IsPermittedCharacter(char c)
        {
            Boolean flag = false;
            if (Char.IsLetterOrDigit(c) || c == ':' || c == '-' || c == '/' || c == ' ') flag = true;
            else flag = false;
            return flag;
        }
        public static void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (e != null)
            {
                string text = (sender as TextBox).Text;
                int offset = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].Offset;
                int addedLength = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].AddedLength;
                if (addedLength != 0)
                {
                    // Only the first inserted character is tested. If it fails, the whole inserted
                    // run is removed.
                    if (!(IsPermittedCharacter(text[offset])))
                    {
                        (sender as TextBox).Text = text.Remove(offset, addedLength);
                        (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
                    }

                }
            }
        }
        /// <summary>
        /// Scans the password one character at a time, dropping characters that
        /// IsPermittedCharacter rejects and replacing lower-case letters with upper case. Each
        /// rewrite assigns Password anew, so the caret is put back at the end afterwards.
        /// </summary>
        public static void PasswordBoxTextChanged(PasswordBox sender)
        {
            if (sender.Password.Length != 0)
            {
                for (int i = 0; i < sender.Password.Length; i++)
                {
                    // Tests the upper-cased character, so a lower-case letter passes here and is
                    // then converted in the else branch.
                    char upperChar = Char.ToUpper(Convert.ToChar(sender.Password.Substring(i, 1)));
                    if (!IsPermittedCharacter(upperChar))
                    {
                        sender.Password = sender.Password.Remove(i, 1);
                        SetCaretPosition(sender, sender.Password.Length, 0);
                    }
                    else
                    {
                        if (Char.IsLower(Convert.ToChar(sender.Password.Substring(i, 1))))
                        {
                            sender.Password = sender.Password.Remove(i, 1).Insert(i, upperChar.ToString());
                            SetCaretPosition(sender, sender.Password.Length, 0);
                            sender.Focus();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Calls PasswordBox's non-public Select(start, length) through reflection; a length of 0
        /// only places the caret. If GetMethod finds nothing, it returns null and the Invoke call
        /// throws.
        /// </summary>
        private static void SetCaretPosition(PasswordBox passwordBox, int start, int length)
        {
            passwordBox.GetType().GetMethod("Select", System.Reflection.BindingFlags.Instance |
                                      System.Reflection.BindingFlags.NonPublic).Invoke(
                                      passwordBox, new object[] { start, length });
        }
        /// <summary>
        /// Char.IsDigit also accepts Unicode decimal digits outside 0-9.
        /// </summary>
        private static Boolean DigitMaskFilter(Char c)
        {
            Boolean flag = false;
            if (Char.IsDigit(c) || c == '.') // ignore everything but 0-9 and .
                flag = true;
            else flag = false;
            return flag;
        }
        //  filters entry into a decimal number textbox:
        //  only digits and a single decimal point are kept, a leading decimal point is removed
        public static void DoubleTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            string text = (sender as TextBox).Text;
            int offset = 0, addedLength = 0, removedLength = 0;
            // When no change is recorded, offset and the lengths stay 0 and nothing is filtered.
            if (e.Changes.Count != 0)
            {
                offset = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].Offset;
                addedLength = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].AddedLength;
                removedLength = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].RemovedLength;
            }

            if (addedLength != 0)
            {
                // The whole inserted run must consist of digits or points, but the later point
                // checks look only at its first character. The leading-point case is tested before
                // the doubled-point case, so text[offset - 1] is read only when offset is at least
                // 1.
                if (!text.Substring(offset, addedLength).All(DigitMaskFilter))// ignore everything but 0-9 and .
                {
                    (sender as TextBox).Text = text.Remove(offset, addedLength);
                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
                }
                else if (text[offset] == '.' && offset == 0)
                {
                    (sender as TextBox).Text = text.Remove(offset, addedLength);
                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
                }
                else if (text[offset] == '.' && (text[offset - 1] == '.'))  // no two decimal points in a row
                {
                    (sender as TextBox).Text = text.Remove(offset, addedLength);
                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
                }
                else
                {
                    // Counts points from left to right. Once a second point is seen, the inserted
                    // run is removed; at offset 0, the last character is removed instead. Example:
                    // typing '.' at the end of "1.5" gives "1.5.", the count reaches 2 at index 3,
                    // and the box goes back to "1.5".
                    int decimalCount = 0, charCount = 0;
                    for (int i = 0; i < text.Length; i++)
                    {
                        if (text[i] == '.')
                        {
                            decimalCount++;
                        }

                        if (decimalCount > 1)  //more than one decimal point
                        {
                            if (offset != 0)
                                (sender as TextBox).Text = text.Remove(offset, addedLength);
                            else
                                (sender as TextBox).Text = text.Remove(text.Length - 1, 1);
                            (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;

                        }
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Restores defaultValue only when the box is left empty; any other text stays as typed.
        /// </summary>
        public static void DoubleTextBoxIsValid(object sender, String defaultValue)
        {
            string text = (sender as TextBox).Text;

            if (text.Length == 0)
            {
                (sender as TextBox).Text = defaultValue;
                (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
            }
        }

        public static void MaskedTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {

            string text = (sender as TextBox).Text;
            string textUnchanged = text;
            int offset = 0, addedLength = 0, removedLength = 0;
            if (e.Changes.Count != 0)
            {
                offset = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].Offset;
                addedLength = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].AddedLength;
                removedLength = (e.Changes as System.Collections.ObjectModel.ReadOnlyCollection<TextChange>)[0].RemovedLength;
            }
            if (addedLength != 0)
            {
                if (!text.Substring(offset, addedLength).All(DigitMaskFilter))// ignore everything but 0-9 and .
                {
                    (sender as TextBox).Text = text.Remove(offset, addedLength);
                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;

                }
                else
                {
                    // Rebuilds the text part by part. A part above 255 becomes 255, and an empty
                    // part becomes "0" unless it is the last part and the box has focus, which
                    // lets a trailing point stand while typing. Example, focused: "1.300." splits
                    // into 1, 300 and an empty part, builds "1.255..", and the final Remove leaves
                    // "1.255.".
                    var array = textUnchanged.Split('.');
                    var validText = string.Empty;
                    for (int j = 0; j < array.Length; j++)
                    {
                        if (string.IsNullOrEmpty(array[j]))
                        {
                            if (!((j == array.Length - 1) && ((sender as TextBox).IsFocused)))
                                validText += "0";
                            // A point follows an empty part only while there are fewer than five
                            // parts.
                            if (5 > array.Length)
                            {
                                validText += ".";
                            }
                        }
                        else
                        {
                            // Convert.ToInt16 throws OverflowException for a part above 32767, and
                            // that exception leaves this handler.
                            if (Convert.ToInt16(array[j]) > 255)
                            {
                                validText += "255";
                            }
                            else
                            {
                                validText += array[j];
                            }
                            validText += ".";
                        }
                    }
                    // Drops the last character, which is normally the point added after the final
                    // part.
                    validText = validText.Remove(validText.Length - 1, 1);
                    (sender as TextBox).Text = validText;
                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
                }
            }
        }
        /// <summary>
        /// Loops until the text is empty, has exactly three points, or has more than three. Returns
        /// false for an empty box (which is given defaultValue) and for too many points. Returns
        /// true whenever three points were found; the flag is set before parsing, so it does not
        /// depend on whether the address parsed.
        /// </summary>
        public static bool MaskedTextBoxIsValid(object sender, String defaultValue)
        {
            bool flag = false;
            for (; ; )
            {
                flag = false;
                string text = (sender as TextBox).Text;
                int dotCount = 0;
                for (int i = 0; i < (text.Length); i++)
                    if (text[i] == '.') dotCount++;

                if (text.Length == 0)
                {
                    (sender as TextBox).Text = defaultValue;
                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
                    break;
                }

                // A trailing point gets a 0 after it. dotCount was taken before this step, so it
                // stays the same.
                if (text[text.Length - 1] == '.')
                {
                    (sender as TextBox).Text += "0";
                    (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
                }

                if (dotCount == 3)
                {
                    flag = true;
                    //validate IP entry after textbox losing focus e.g. 001.022.1.4 will evaluate to 1.22.1.4
                    System.Net.IPAddress ipAddress;
                    string[] splitValues = (sender as TextBox).Text.Split('.'); // split the address within seperate octets
                    string validIp = string.Empty;  // flush the check string of any previous values
                    foreach (var value in splitValues) // check each octet
                    {
                        int val = value.Length == 0 ? 0 : Convert.ToInt16(value); // if an octet begins with 0 remove, an empty one is 0
                        validIp += val.ToString() + "."; // insert into a new check string without leading zeros
                    }
                    validIp = validIp.TrimEnd('.');
                    // Only an address that parses replaces the text. Otherwise the box keeps its
                    // current text, including any 0 that was appended above.
                    if (System.Net.IPAddress.TryParse(validIp, out ipAddress)) // finally confirm the address using the IPAddress.TryParse method
                    {
                        (sender as TextBox).Text = ipAddress.ToString();
                    }
                    break;
                }
                // More than three points can never make an address, so the text is left as it is.
                if (dotCount > 3) break;
                (sender as TextBox).Text = (sender as TextBox).Text.Insert((sender as TextBox).CaretIndex, ".");
                (sender as TextBox).SelectionStart = (sender as TextBox).Text.Length;
            }
            return flag;
        }
    }
}
