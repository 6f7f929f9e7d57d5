using System;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia.EldeRia
{
    internal partial class JalroMexNewLib
    {
        /// <summary>
        /// The titles of the loaded document's form fields, in the engine's order.
        /// </summary>
        public string[] GetFormFieldNames()
        {
            string[] names = new string[pdf.FormFieldCount()];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = pdf.GetFormFieldTitle(i + 1);
            }
            return names;
        }

        /// <summary>
        /// The value of the form field with that title and, through FieldType, its engine field type;
        /// "" when there is no such field.
        /// </summary>
        public string GetFormFieldValue(string Title, ref int FieldType)
        {
            int id = get_FormFieldID(Title);
            if (id == 0)
            {
                Last_Error = "no form field " + Title;
                return "";
            }
            FieldType = pdf.GetFormFieldType(id);
            return pdf.GetFormFieldValue(id);
        }

        /// <summary>
        /// Sets the field's value and returns the value it holds afterwards ("" when there is no such
        /// field). A check box takes the square style when CheckBoxAsBox, else the check mark;
        /// for other fields IncludeFonts gives the field a font added to the form (Helvetica; with ReUseExistingFont the
        /// one added before, if any) and answers whether it took it; FontSize &gt; 0 sets the text size,
        /// and FontSize gives back the size in use.
        /// </summary>
        public string SetFormFieldValue(string Title, string Value, bool SetReadOnly, ref double FontSize, ref bool IncludeFonts, bool ReUseExistingFont, bool CheckBoxAsBox, bool UpdateAppearance)
        {
            int id = get_FormFieldID(Title);
            if (id == 0)
            {
                Last_Error = "no form field " + Title;
                return "";
            }
            if (pdf.GetFormFieldType(id) == 3)
            {
                pdf.SetFormFieldCheckStyle(id, CheckBoxAsBox ? 4 : 0, 0);
            }
            else if (IncludeFonts)
            {
                if (!ReUseExistingFont || DefaultFontID == 0)
                {
                    DefaultFontID = pdf.AddStandardFont(4);
                }
                IncludeFonts = pdf.SetFormFieldFont(id, pdf.AddFormFont(DefaultFontID)) == 1;
            }
            if (FontSize > 0)
            {
                pdf.SetFormFieldTextSize(id, FontSize);
            }
            FontSize = pdf.GetFormFieldTextSize(id);
            if (pdf.SetFormFieldValueByTitle(Title, Value) != 1)
            {
                Last_Error = "could not set form field " + Title;
            }
            if (SetReadOnly)
            {
                pdf.SetFormFieldReadOnly(id, 1);
            }
            if (UpdateAppearance)
            {
                pdf.UpdateAppearanceStream(id);
            }
            return pdf.GetFormFieldValue(id);
        }

        /// <summary>
        /// Draws every form field into the page content and removes it; false at the first that fails.
        /// </summary>
        public bool FlattenAllFields()
        {
            for (int i = pdf.FormFieldCount(); i >= 1; i--)
            {
                if (pdf.UpdateAndFlattenFormField(i) != 1)
                {
                    Last_Error = "could not flatten form field " + pdf.GetFormFieldTitle(i);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The document's XMP packet, "" when it has none.
        /// </summary>
        public string GetXMP()
        {
            return pdf.GetDocumentMetadata();
        }

        public bool SetXMP(string XMP)
        {
            return pdf.SetDocumentMetadata(XMP) == 1;
        }

        /// <summary>
        /// The engine's PDF/A mode for saving (1-3: PDF/A-1b, -2b, -3b).
        /// </summary>
        public bool SetPDFA(int Mode)
        {
            return pdf.SetPDFAMode(Mode);
        }

        /// <summary>
        /// Unlocks the engine with a key, as the loaders do: a key it accepts makes it licensed.
        /// </summary>
        public bool UnlockLibrary(string LicenseKey)
        {
            if (pdf.UnlockKey(LicenseKey) == 1)
            {
                licensed = true;
            }
            return licensed;
        }

        public bool SaveDocument(string FileName)
        {
            if (pdf.SaveToFile(FileName) != 1)
            {
                Last_Error = "could not save " + FileName;
                return false;
            }
            return true;
        }

        private partial class PDFLibrary
        {
            public int FormFieldCount()
            {
                return Conversions.ToInteger(comType.InvokeMember("FormFieldCount", BindingFlags.InvokeMethod, null, comObject, new object[] { }));
            }

            public int AddFormFont(int FontID)
            {
                return Conversions.ToInteger(comType.InvokeMember("AddFormFont", BindingFlags.InvokeMethod, null, comObject, new object[] { FontID }));
            }

            public int UpdateAppearanceStream(int Index)
            {
                return Conversions.ToInteger(comType.InvokeMember("UpdateAppearanceStream", BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
            }

            public int UpdateAndFlattenFormField(int Index)
            {
                return Conversions.ToInteger(comType.InvokeMember("UpdateAndFlattenFormField", BindingFlags.InvokeMethod, null, comObject, new object[] { Index }));
            }

            public int SetDocumentMetadata(string XMP)
            {
                return Conversions.ToInteger(comType.InvokeMember("SetDocumentMetadata", BindingFlags.InvokeMethod, null, comObject, new object[] { XMP }));
            }
        }
    }
}
