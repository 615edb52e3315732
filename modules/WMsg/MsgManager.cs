// The product's message module (WMsg). The message catalogue is not part of this project: the keys
// (M_nnnn) hide its texts, so every lookup answers with the key itself.

namespace WMsg
{
    /// <summary>Looks up messages and captions of the product's catalogue by key.</summary>
    public static class MsgManager
    {
        /// <summary>Returns the message text of sKey; the catalogue is not available, so this is the key.</summary>
        public static string GetMessage(string sKey)
        {
            return sKey ?? string.Empty;
        }

        /// <summary>Returns the caption text of sKey; the catalogue is not available, so this is the key.</summary>
        public static string GetCaptions(string sKey)
        {
            return sKey ?? string.Empty;
        }
    }

    /// <summary>Custom objects of the UI customisation (GET_CUSTOM_CHAR_DETAILS takes the number).</summary>
    public enum CustomObjects { Document = 0, Task = 1, Part = 2, BOM = 3 }

    /// <summary>Modules of the UI customisation tools.</summary>
    public enum UICustomizationToolsModule { TASKS = 5 }

    /// <summary>Message numbers of the web messages.</summary>
    public static class WebMessages
    {
        /// <summary>Web message SO_2100311.</summary>
        public const int SO_2100311 = 2100311;
    }
}

namespace WMsg.Forms { }

// Spellings of the message module's namespaces that files import without using a type from them.
namespace WMSg { }
namespace WMsgEnums { }
