/*
 * Exposes a fixed set of GIF images as named, shared Icon values grouped under
 * PrivobexLibIcons.BSN. Each public static readonly field is created by passing a bare file name
 * to the EmbeddedBSNIcon constructor and storing the result as an Icon. Every reader of a field
 * then gets that same object for the life of the type. All fields are constructed together, no
 * later than the first read of any one of them. No field reads another and no method is declared,
 * so their order carries no meaning and callers need no call order.
 */
namespace DalriLor
{
    public static partial class PrivobexLibIcons
    {
        /// <summary>
        /// Static nested class with no instance members, reached only as PrivobexLibIcons.BSN.Name.
        /// It has field initializers and no static constructor, so the runtime may run them at any
        /// point up to the first field read. If any one EmbeddedBSNIcon constructor throws, the
        /// whole class fails with a TypeInitializationException and stays unusable for every field
        /// in it, not just the broken one.
        /// </summary>
        public static class BSN
        {
            /// <summary>
            /// A C# identifier cannot begin with a digit, so names whose file starts with one get a
            /// lowercase x prefix: "1st.gif" becomes x1st, "2nd.gif" x2nd and "3rd.gif" x3rd. The
            /// rest of the name is the file name without ".gif".
            /// </summary>
            public static readonly Icon x1st = new EmbeddedBSNIcon("1st.gif");
            public static readonly Icon x2nd = new EmbeddedBSNIcon("2nd.gif");
            public static readonly Icon x3rd = new EmbeddedBSNIcon("3rd.gif");
            /// <summary>
            /// Only the quoted string reaches EmbeddedBSNIcon. Renaming a field therefore leaves
            /// the image it loads unchanged, while editing the string changes which image the field
            /// stands for. The underscore in "arrow_collapse" is kept as-is in Arrow_collapse.
            /// </summary>
            public static readonly Icon Arrow_collapse = new EmbeddedBSNIcon("arrow_collapse.gif");
            public static readonly Icon Arrow_dash_down = new EmbeddedBSNIcon("arrow_dash_down.gif");
            public static readonly Icon Arrow_dash_left = new EmbeddedBSNIcon("arrow_dash_left.gif");
            public static readonly Icon Arrow_dash_right = new EmbeddedBSNIcon("arrow_dash_right.gif");
            public static readonly Icon Arrow_dash_up = new EmbeddedBSNIcon("arrow_dash_up.gif");
            /// <summary>
            /// The plain, dash, fat and mini arrow groups each come in down, left, right and up
            /// forms, four separate objects per group. Direction exists only in the field name, so
            /// code that picks an arrow from a direction value must do that mapping itself.
            /// </summary>
            public static readonly Icon Arrow_down = new EmbeddedBSNIcon("arrow_down.gif");
            public static readonly Icon Arrow_expand = new EmbeddedBSNIcon("arrow_expand.gif");
            public static readonly Icon Arrow_fat_down = new EmbeddedBSNIcon("arrow_fat_down.gif");
            public static readonly Icon Arrow_fat_left = new EmbeddedBSNIcon("arrow_fat_left.gif");
            public static readonly Icon Arrow_fat_right = new EmbeddedBSNIcon("arrow_fat_right.gif");
            public static readonly Icon Arrow_fat_up = new EmbeddedBSNIcon("arrow_fat_up.gif");
            public static readonly Icon Arrow_left = new EmbeddedBSNIcon("arrow_left.gif");
            public static readonly Icon Arrow_mini_down = new EmbeddedBSNIcon("arrow_mini_down.gif");
            public static readonly Icon Arrow_mini_left = new EmbeddedBSNIcon("arrow_mini_left.gif");
            public static readonly Icon Arrow_mini_right = new EmbeddedBSNIcon("arrow_mini_right.gif");
            public static readonly Icon Arrow_mini_up = new EmbeddedBSNIcon("arrow_mini_up.gif");
            public static readonly Icon Arrow_right = new EmbeddedBSNIcon("arrow_right.gif");
            public static readonly Icon Arrow_up = new EmbeddedBSNIcon("arrow_up.gif");
            public static readonly Icon Basket = new EmbeddedBSNIcon("basket.gif");
            public static readonly Icon Bell = new EmbeddedBSNIcon("bell.gif");
            public static readonly Icon Block = new EmbeddedBSNIcon("block.gif");
            public static readonly Icon Bookmark = new EmbeddedBSNIcon("bookmark.gif");
            public static readonly Icon Bug = new EmbeddedBSNIcon("bug.gif");
            public static readonly Icon Button = new EmbeddedBSNIcon("button.gif");
            /// <summary>
            /// Calendar, Clipboard, Copy, Paste and Printer also exist in
            /// PrivobexLibIcons.Virtuallnk, where they load different PNG files. The nested classes
            /// keep the names apart, so BSN.Calendar and Virtuallnk.Calendar are distinct objects.
            /// </summary>
            public static readonly Icon Calendar = new EmbeddedBSNIcon("calendar.gif");
            public static readonly Icon Calendar_day = new EmbeddedBSNIcon("calendar_day.gif");
            public static readonly Icon Checkbox = new EmbeddedBSNIcon("checkbox.gif");
            public static readonly Icon Clipboard = new EmbeddedBSNIcon("clipboard.gif");
            public static readonly Icon Clipboard_full = new EmbeddedBSNIcon("clipboard_full.gif");
            public static readonly Icon Clock = new EmbeddedBSNIcon("clock.gif");
            public static readonly Icon Comment = new EmbeddedBSNIcon("comment.gif");
            public static readonly Icon Comment_left = new EmbeddedBSNIcon("comment_left.gif");
            public static readonly Icon Contract_horizontal = new EmbeddedBSNIcon("contract_horizontal.gif");
            public static readonly Icon Contract_verical = new EmbeddedBSNIcon("contract_verical.gif");
            public static readonly Icon Copy = new EmbeddedBSNIcon("copy.gif");
            public static readonly Icon Cross = new EmbeddedBSNIcon("cross.gif");
            public static readonly Icon Cube = new EmbeddedBSNIcon("cube.gif");
            public static readonly Icon Cut = new EmbeddedBSNIcon("cut.gif");
            public static readonly Icon Database = new EmbeddedBSNIcon("database.gif");
            public static readonly Icon Document = new EmbeddedBSNIcon("document.gif");
            public static readonly Icon Drop_box = new EmbeddedBSNIcon("drop_box.gif");
            public static readonly Icon Expand_horizontal = new EmbeddedBSNIcon("expand_horizontal.gif");
            public static readonly Icon Expand_vertical = new EmbeddedBSNIcon("expand_vertical.gif");
            public static readonly Icon Field_hidden = new EmbeddedBSNIcon("field_hidden.gif");
            public static readonly Icon Field_input = new EmbeddedBSNIcon("field_input.gif");
            public static readonly Icon Field_password = new EmbeddedBSNIcon("field_password.gif");
            public static readonly Icon Field_text = new EmbeddedBSNIcon("field_text.gif");
            public static readonly Icon Field_textarea = new EmbeddedBSNIcon("field_textarea.gif");
            public static readonly Icon Flag = new EmbeddedBSNIcon("flag.gif");
            public static readonly Icon Folder = new EmbeddedBSNIcon("folder.gif");
            public static readonly Icon Font_down = new EmbeddedBSNIcon("font_down.gif");
            public static readonly Icon Font_lowercase = new EmbeddedBSNIcon("font_lowercase.gif");
            public static readonly Icon Font_up = new EmbeddedBSNIcon("font_up.gif");
            public static readonly Icon Font_uppercase = new EmbeddedBSNIcon("font_uppercase.gif");
            public static readonly Icon Globe = new EmbeddedBSNIcon("globe.gif");
            public static readonly Icon Graph = new EmbeddedBSNIcon("graph.gif");
            public static readonly Icon Happy = new EmbeddedBSNIcon("happy.gif");
            /// <summary>
            /// Heading1 through Heading6 carry the digit at the end, where C# allows it, so unlike
            /// x1st they need no prefix. Each level is its own object.
            /// </summary>
            public static readonly Icon Heading1 = new EmbeddedBSNIcon("heading1.gif");
            public static readonly Icon Heading2 = new EmbeddedBSNIcon("heading2.gif");
            public static readonly Icon Heading3 = new EmbeddedBSNIcon("heading3.gif");
            public static readonly Icon Heading4 = new EmbeddedBSNIcon("heading4.gif");
            public static readonly Icon Heading5 = new EmbeddedBSNIcon("heading5.gif");
            public static readonly Icon Heading6 = new EmbeddedBSNIcon("heading6.gif");
            public static readonly Icon Heart = new EmbeddedBSNIcon("heart.gif");
            public static readonly Icon Heart_broken = new EmbeddedBSNIcon("heart_broken.gif");
            public static readonly Icon Home = new EmbeddedBSNIcon("home.gif");
            public static readonly Icon Ident_in = new EmbeddedBSNIcon("ident_in.gif");
            public static readonly Icon Image = new EmbeddedBSNIcon("image.gif");
            public static readonly Icon Indent_out = new EmbeddedBSNIcon("indent_out.gif");
            public static readonly Icon Index_card = new EmbeddedBSNIcon("index_card.gif");
            public static readonly Icon Key = new EmbeddedBSNIcon("key.gif");
            public static readonly Icon Linespace_decrease = new EmbeddedBSNIcon("linespace_decrease.gif");
            public static readonly Icon Linespace_increase = new EmbeddedBSNIcon("linespace_increase.gif");
            public static readonly Icon List_ordered = new EmbeddedBSNIcon("list_ordered.gif");
            public static readonly Icon List_unordered = new EmbeddedBSNIcon("list_unordered.gif");
            public static readonly Icon Lock = new EmbeddedBSNIcon("lock.gif");
            public static readonly Icon Magnify = new EmbeddedBSNIcon("magnify.gif");
            public static readonly Icon Magnify_minus = new EmbeddedBSNIcon("magnify_minus.gif");
            public static readonly Icon Magnify_plus = new EmbeddedBSNIcon("magnify_plus.gif");
            /// <summary>
            /// Mail, Mail_back and Mail_open are three independent objects. File names in this
            /// class are lowercase throughout, and only the first letter of a field name is raised,
            /// so the second word stays lowercase, as in Mail_back.
            /// </summary>
            public static readonly Icon Mail = new EmbeddedBSNIcon("mail.gif");
            public static readonly Icon Mail_back = new EmbeddedBSNIcon("mail_back.gif");
            public static readonly Icon Mail_open = new EmbeddedBSNIcon("mail_open.gif");
            public static readonly Icon Merge = new EmbeddedBSNIcon("merge.gif");
            public static readonly Icon Minus = new EmbeddedBSNIcon("minus.gif");
            public static readonly Icon Mobile = new EmbeddedBSNIcon("mobile.gif");
            public static readonly Icon Paste = new EmbeddedBSNIcon("paste.gif");
            public static readonly Icon Person = new EmbeddedBSNIcon("person.gif");
            public static readonly Icon Plugin = new EmbeddedBSNIcon("plugin.gif");
            public static readonly Icon Plus = new EmbeddedBSNIcon("plus.gif");
            public static readonly Icon Printer = new EmbeddedBSNIcon("printer.gif");
            public static readonly Icon Pulldown = new EmbeddedBSNIcon("pulldown.gif");
            public static readonly Icon Quote = new EmbeddedBSNIcon("quote.gif");
            public static readonly Icon Radio = new EmbeddedBSNIcon("radio.gif");
            public static readonly Icon Sad = new EmbeddedBSNIcon("sad.gif");
            public static readonly Icon Save = new EmbeddedBSNIcon("save.gif");
            public static readonly Icon Script = new EmbeddedBSNIcon("script.gif");
            public static readonly Icon Shield = new EmbeddedBSNIcon("shield.gif");
            public static readonly Icon Sound = new EmbeddedBSNIcon("sound.gif");
            public static readonly Icon Sound_on = new EmbeddedBSNIcon("sound_on.gif");
            public static readonly Icon Split = new EmbeddedBSNIcon("split.gif");
            public static readonly Icon Star = new EmbeddedBSNIcon("star.gif");
            public static readonly Icon Table = new EmbeddedBSNIcon("table.gif");
            public static readonly Icon Tag = new EmbeddedBSNIcon("tag.gif");
            public static readonly Icon Tick = new EmbeddedBSNIcon("tick.gif");
            public static readonly Icon Transmission = new EmbeddedBSNIcon("transmission.gif");
            public static readonly Icon Trash = new EmbeddedBSNIcon("trash.gif");
            public static readonly Icon Turn_left = new EmbeddedBSNIcon("turn_left.gif");
            public static readonly Icon Turn_right = new EmbeddedBSNIcon("turn_right.gif");
            public static readonly Icon Wand = new EmbeddedBSNIcon("wand.gif");
            /// <summary>
            /// Last of the BSN fields. A new entry needs a file name string and an identifier not
            /// already used in this class, since a duplicate will not compile. It also adds one
            /// more object to the work done when BSN initializes.
            /// </summary>
            public static readonly Icon Warning = new EmbeddedBSNIcon("warning.gif");
        }
    }
}
