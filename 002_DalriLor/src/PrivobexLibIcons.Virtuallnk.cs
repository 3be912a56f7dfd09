/*
 * Exposes a large set of PNG images as named, shared Icon values under
 * PrivobexLibIcons.Virtuallnk. Each is built by passing a file name, spaces and capitals included,
 * to the EmbeddedVirtuallnkIcon constructor. All fields belong to one static nested class, so they
 * are constructed together, no later than the first read of any of them, and then shared by every
 * caller. The runtime runs that initialization once even when several threads touch the class at
 * the same time. No field reads another and no method is declared, so callers just pick a field by
 * name.
 */
using System;

namespace DalriLor
{
    public static partial class PrivobexLibIcons
    {
        /// <summary>
        /// Initialized separately from its sibling nested classes. A constructor that throws here
        /// makes Virtuallnk fail with a TypeInitializationException on every later access, while
        /// BSN and IPrinciples, which have their own initializers, keep working. Within this class,
        /// one bad file name takes down all of its fields.
        /// </summary>
        public static class Virtuallnk
        {
            /// <summary>
            /// Field names in this class are the file name without ".png", with letter case
            /// untouched and each space replaced by an underscore. "Alert.png" has no space, so the
            /// field is just Alert.
            /// </summary>
            public static readonly Icon Alert = new EmbeddedVirtuallnkIcon("Alert.png");
            /// <summary>
            /// The string keeps the space, "Bulb Bright.png", but a C# name cannot contain one, so
            /// the field is Bulb_Bright. The Bright, Electric, Off and On bulb fields are unrelated
            /// objects, so showing a different state means reading a different field.
            /// </summary>
            public static readonly Icon Bulb_Bright = new EmbeddedVirtuallnkIcon("Bulb Bright.png");
            public static readonly Icon Bulb_Electric = new EmbeddedVirtuallnkIcon("Bulb Electric.png");
            public static readonly Icon Bulb_Off = new EmbeddedVirtuallnkIcon("Bulb Off.png");
            public static readonly Icon Bulb_On = new EmbeddedVirtuallnkIcon("Bulb On.png");
            /// <summary>
            /// With using static for both BSN and Virtuallnk, an unqualified Calendar, Clipboard,
            /// Copy, Paste or Printer would be an ambiguous reference and fail to compile. These
            /// names need their class prefix.
            /// </summary>
            public static readonly Icon Calendar = new EmbeddedVirtuallnkIcon("Calendar.png");
            public static readonly Icon Camera = new EmbeddedVirtuallnkIcon("Camera.png");
            /// <summary>
            /// Each field mirrors its own file name word for word. That is why CD_Burnt_Disk here
            /// and DVD_Burnt_Disc further down end in different words: the identifier follows the
            /// string, not a shared pattern.
            /// </summary>
            public static readonly Icon CD_Burnt_Disk = new EmbeddedVirtuallnkIcon("CD Burnt Disk.png");
            /// <summary>
            /// All-capital names such as CD, DVD, PC and PDA stay exactly as in the file name,
            /// since case is not altered when forming the field name.
            /// </summary>
            public static readonly Icon CD = new EmbeddedVirtuallnkIcon("CD.png");
            public static readonly Icon Chair_Blue = new EmbeddedVirtuallnkIcon("Chair Blue.png");
            public static readonly Icon Chair_Orange = new EmbeddedVirtuallnkIcon("Chair Orange.png");
            /// <summary>
            /// Number and number-letter suffixes like 1, 2a and 2b are legal after an identifier's
            /// first character. "Chart Bar 2a.png" therefore becomes Chart_Bar_2a with no prefix.
            /// The chart fields differ only in the image they load.
            /// </summary>
            public static readonly Icon Chart_Bar_1 = new EmbeddedVirtuallnkIcon("Chart Bar 1.png");
            public static readonly Icon Chart_Bar_2a = new EmbeddedVirtuallnkIcon("Chart Bar 2a.png");
            public static readonly Icon Chart_Bar_2b = new EmbeddedVirtuallnkIcon("Chart Bar 2b.png");
            public static readonly Icon Chart_Bar_3 = new EmbeddedVirtuallnkIcon("Chart Bar 3.png");
            public static readonly Icon Chart_Bar_Trend_1 = new EmbeddedVirtuallnkIcon("Chart Bar Trend 1.png");
            public static readonly Icon Chart_Bar_Trend_2 = new EmbeddedVirtuallnkIcon("Chart Bar Trend 2.png");
            public static readonly Icon Chart_Column = new EmbeddedVirtuallnkIcon("Chart Column.png");
            public static readonly Icon Chart_Dot = new EmbeddedVirtuallnkIcon("Chart Dot.png");
            public static readonly Icon Chart_Line = new EmbeddedVirtuallnkIcon("Chart Line.png");
            public static readonly Icon Chart_Pie_1 = new EmbeddedVirtuallnkIcon("Chart Pie 1.png");
            public static readonly Icon Chart_Pie_2 = new EmbeddedVirtuallnkIcon("Chart Pie 2.png");
            public static readonly Icon Chart_Pie_3 = new EmbeddedVirtuallnkIcon("Chart Pie 3.png");
            public static readonly Icon Chart_Wave = new EmbeddedVirtuallnkIcon("Chart Wave.png");
            public static readonly Icon Clipboard = new EmbeddedVirtuallnkIcon("Clipboard.png");
            /// <summary>
            /// The Collapse fields come in Down, Left, Right and Up forms. Direction lives only in
            /// the name, so code that chooses one from a direction value needs its own mapping to
            /// these four fields.
            /// </summary>
            public static readonly Icon Collapse_Down = new EmbeddedVirtuallnkIcon("Collapse Down.png");
            public static readonly Icon Collapse_Left = new EmbeddedVirtuallnkIcon("Collapse Left.png");
            public static readonly Icon Collapse_Right = new EmbeddedVirtuallnkIcon("Collapse Right.png");
            public static readonly Icon Collapse_Up = new EmbeddedVirtuallnkIcon("Collapse Up.png");
            public static readonly Icon Connection = new EmbeddedVirtuallnkIcon("Connection.png");
            /// <summary>
            /// Contact_1 and Contacts_1 differ by one letter and load different files, "Contact
            /// 1.png" and "Contacts 1.png". A slip between them still compiles and simply shows the
            /// other image.
            /// </summary>
            public static readonly Icon Contact_1 = new EmbeddedVirtuallnkIcon("Contact 1.png");
            public static readonly Icon Contact_2 = new EmbeddedVirtuallnkIcon("Contact 2.png");
            public static readonly Icon Contacts_1 = new EmbeddedVirtuallnkIcon("Contacts 1.png");
            public static readonly Icon Contacts_2 = new EmbeddedVirtuallnkIcon("Contacts 2.png");
            public static readonly Icon Contacts_List_Blue = new EmbeddedVirtuallnkIcon("Contacts List Blue.png");
            public static readonly Icon Contacts_List_Orange = new EmbeddedVirtuallnkIcon("Contacts List Orange.png");
            public static readonly Icon Copy = new EmbeddedVirtuallnkIcon("Copy.png");
            /// <summary>
            /// Cut_1 comes in five colour variants, with the colour as the last word of the file
            /// name, as in Chair_Blue or Sofa_Orange. Cut_2 has only its bare form.
            /// </summary>
            public static readonly Icon Cut_1_Black = new EmbeddedVirtuallnkIcon("Cut 1 Black.png");
            public static readonly Icon Cut_1_Blue = new EmbeddedVirtuallnkIcon("Cut 1 Blue.png");
            public static readonly Icon Cut_1_Green = new EmbeddedVirtuallnkIcon("Cut 1 Green.png");
            public static readonly Icon Cut_1_Red = new EmbeddedVirtuallnkIcon("Cut 1 Red.png");
            public static readonly Icon Cut_1_Silver = new EmbeddedVirtuallnkIcon("Cut 1 Silver.png");
            public static readonly Icon Cut_2 = new EmbeddedVirtuallnkIcon("Cut 2.png");
            public static readonly Icon Desktop = new EmbeddedVirtuallnkIcon("Desktop.png");
            public static readonly Icon Dice_Blue = new EmbeddedVirtuallnkIcon("Dice Blue.png");
            public static readonly Icon Dice_Red = new EmbeddedVirtuallnkIcon("Dice Red.png");
            public static readonly Icon Display = new EmbeddedVirtuallnkIcon("Display.png");
            /// <summary>
            /// Document_1_Attach and Document_1_Secured sit before Document_1 because, comparing
            /// file names character by character, a space (0x20) sorts before a dot (0x2E).
            /// Position has no run-time effect, since no initializer reads another field.
            /// </summary>
            public static readonly Icon Document_1_Attach = new EmbeddedVirtuallnkIcon("Document 1 Attach.png");
            public static readonly Icon Document_1_Secured = new EmbeddedVirtuallnkIcon("Document 1 Secured.png");
            public static readonly Icon Document_1 = new EmbeddedVirtuallnkIcon("Document 1.png");
            public static readonly Icon Document_2 = new EmbeddedVirtuallnkIcon("Document 2.png");
            public static readonly Icon Documents_Secured = new EmbeddedVirtuallnkIcon("Documents Secured.png");
            public static readonly Icon Documents = new EmbeddedVirtuallnkIcon("Documents.png");
            /// <summary>
            /// Download_Now and Download load two separate files. One name starting with another
            /// gives the shorter no role as a default for the longer.
            /// </summary>
            public static readonly Icon Download_Now = new EmbeddedVirtuallnkIcon("Download Now.png");
            public static readonly Icon Download = new EmbeddedVirtuallnkIcon("Download.png");
            /// <summary>
            /// The Drive_ fields cover CD, DVD, their burner forms and USB. Floppy_Drive,
            /// Hard_Drive and Network_Hard_Drive put the device word first, so they appear
            /// elsewhere in the list, not beside these.
            /// </summary>
            public static readonly Icon Drive_CD_Burner = new EmbeddedVirtuallnkIcon("Drive CD Burner.png");
            public static readonly Icon Drive_CD = new EmbeddedVirtuallnkIcon("Drive CD.png");
            public static readonly Icon Drive_DVD_Burner = new EmbeddedVirtuallnkIcon("Drive DVD Burner.png");
            public static readonly Icon Drive_DVD = new EmbeddedVirtuallnkIcon("Drive DVD.png");
            public static readonly Icon Drive_USB = new EmbeddedVirtuallnkIcon("Drive USB.png");
            public static readonly Icon DVD_Burnt_Disc = new EmbeddedVirtuallnkIcon("DVD Burnt Disc.png");
            public static readonly Icon DVD = new EmbeddedVirtuallnkIcon("DVD.png");
            /// <summary>
            /// The four Email fields differ by their last word (Contents, New, Read, Send). This
            /// class holds no mapping from a message state to an icon, so each caller chooses the
            /// field directly.
            /// </summary>
            public static readonly Icon Email_Contents = new EmbeddedVirtuallnkIcon("Email Contents.png");
            public static readonly Icon Email_New = new EmbeddedVirtuallnkIcon("Email New.png");
            public static readonly Icon Email_Read = new EmbeddedVirtuallnkIcon("Email Read.png");
            public static readonly Icon Email_Send = new EmbeddedVirtuallnkIcon("Email Send.png");
            /// <summary>
            /// Favorites, Help_Favorites, Folder_1_Favorite and Window_Favorite load four distinct
            /// files. The shared word links them only in their names.
            /// </summary>
            public static readonly Icon Favorites = new EmbeddedVirtuallnkIcon("Favorites.png");
            public static readonly Icon Fax = new EmbeddedVirtuallnkIcon("Fax.png");
            public static readonly Icon Find = new EmbeddedVirtuallnkIcon("Find.png");
            public static readonly Icon Floppy_Drive = new EmbeddedVirtuallnkIcon("Floppy Drive.png");
            public static readonly Icon Floppy = new EmbeddedVirtuallnkIcon("Floppy.png");
            /// <summary>
            /// Folder_1 has nine suffixed forms plus the bare Folder_1, whereas Folder_2 has only a
            /// Windows form and Folder_3 none. Suffixes available for Folder_1 cannot be assumed
            /// for the other folder numbers.
            /// </summary>
            public static readonly Icon Folder_1_Documents = new EmbeddedVirtuallnkIcon("Folder 1 Documents.png");
            public static readonly Icon Folder_1_Favorite = new EmbeddedVirtuallnkIcon("Folder 1 Favorite.png");
            public static readonly Icon Folder_1_Music = new EmbeddedVirtuallnkIcon("Folder 1 Music.png");
            public static readonly Icon Folder_1_Network = new EmbeddedVirtuallnkIcon("Folder 1 Network.png");
            public static readonly Icon Folder_1_Objects = new EmbeddedVirtuallnkIcon("Folder 1 Objects.png");
            public static readonly Icon Folder_1_Pictures = new EmbeddedVirtuallnkIcon("Folder 1 Pictures.png");
            public static readonly Icon Folder_1_Progress = new EmbeddedVirtuallnkIcon("Folder 1 Progress.png");
            public static readonly Icon Folder_1_Web = new EmbeddedVirtuallnkIcon("Folder 1 Web.png");
            public static readonly Icon Folder_1_Windows = new EmbeddedVirtuallnkIcon("Folder 1 Windows.png");
            public static readonly Icon Folder_1 = new EmbeddedVirtuallnkIcon("Folder 1.png");
            public static readonly Icon Folder_2_Windows = new EmbeddedVirtuallnkIcon("Folder 2 Windows.png");
            public static readonly Icon Folder_2 = new EmbeddedVirtuallnkIcon("Folder 2.png");
            public static readonly Icon Folder_3 = new EmbeddedVirtuallnkIcon("Folder 3.png");
            public static readonly Icon Global_Settings = new EmbeddedVirtuallnkIcon("Global Settings.png");
            /// <summary>
            /// Group_Diversity runs 1 through 9, one object per number. They are separate fields,
            /// not an array, so picking one by index needs a switch or reflection outside this
            /// class.
            /// </summary>
            public static readonly Icon Group_Business_1 = new EmbeddedVirtuallnkIcon("Group Business 1.png");
            public static readonly Icon Group_Diversity_1 = new EmbeddedVirtuallnkIcon("Group Diversity 1.png");
            public static readonly Icon Group_Diversity_2 = new EmbeddedVirtuallnkIcon("Group Diversity 2.png");
            public static readonly Icon Group_Diversity_3 = new EmbeddedVirtuallnkIcon("Group Diversity 3.png");
            public static readonly Icon Group_Diversity_4 = new EmbeddedVirtuallnkIcon("Group Diversity 4.png");
            public static readonly Icon Group_Diversity_5 = new EmbeddedVirtuallnkIcon("Group Diversity 5.png");
            public static readonly Icon Group_Diversity_6 = new EmbeddedVirtuallnkIcon("Group Diversity 6.png");
            public static readonly Icon Group_Diversity_7 = new EmbeddedVirtuallnkIcon("Group Diversity 7.png");
            public static readonly Icon Group_Diversity_8 = new EmbeddedVirtuallnkIcon("Group Diversity 8.png");
            public static readonly Icon Group_Diversity_9 = new EmbeddedVirtuallnkIcon("Group Diversity 9.png");
            public static readonly Icon Group_Labor = new EmbeddedVirtuallnkIcon("Group Labor.png");
            public static readonly Icon Group_List_1 = new EmbeddedVirtuallnkIcon("Group List 1.png");
            public static readonly Icon Group_List_2 = new EmbeddedVirtuallnkIcon("Group List 2.png");
            public static readonly Icon Hand_Holding_Paper = new EmbeddedVirtuallnkIcon("Hand Holding Paper.png");
            /// <summary>
            /// Hand_Point_Up_Back and Hand_Point_Up_Front differ only in their final word, taken
            /// straight from "Back" and "Front" in the file names.
            /// </summary>
            public static readonly Icon Hand_Point_Up_Back = new EmbeddedVirtuallnkIcon("Hand Point Up Back.png");
            public static readonly Icon Hand_Point_Up_Front = new EmbeddedVirtuallnkIcon("Hand Point Up Front.png");
            public static readonly Icon Hard_Drive = new EmbeddedVirtuallnkIcon("Hard Drive.png");
            /// <summary>
            /// The five Help fields are told apart by suffix. Help_Index and Help_Index_Results
            /// load two separate files; the longer name is not built from the shorter one's object.
            /// </summary>
            public static readonly Icon Help_Dynamic = new EmbeddedVirtuallnkIcon("Help Dynamic.png");
            public static readonly Icon Help_Favorites = new EmbeddedVirtuallnkIcon("Help Favorites.png");
            public static readonly Icon Help_File = new EmbeddedVirtuallnkIcon("Help File.png");
            public static readonly Icon Help_Index_Results = new EmbeddedVirtuallnkIcon("Help Index Results.png");
            public static readonly Icon Help_Index = new EmbeddedVirtuallnkIcon("Help Index.png");
            public static readonly Icon History = new EmbeddedVirtuallnkIcon("History.png");
            /// <summary>
            /// Home_1 to Home_3 are numbered variants, while BSN has a single unnumbered Home.
            /// Names do not line up one-to-one between the two sets.
            /// </summary>
            public static readonly Icon Home_1 = new EmbeddedVirtuallnkIcon("Home 1.png");
            public static readonly Icon Home_2 = new EmbeddedVirtuallnkIcon("Home 2.png");
            public static readonly Icon Home_3 = new EmbeddedVirtuallnkIcon("Home 3.png");
            public static readonly Icon Logout = new EmbeddedVirtuallnkIcon("Logout.png");
            public static readonly Icon Menu = new EmbeddedVirtuallnkIcon("Menu.png");
            public static readonly Icon Mouse = new EmbeddedVirtuallnkIcon("Mouse.png");
            /// <summary>
            /// The Navigation_Arrow fields use Back and Forward, while the coloured navigation sets
            /// below use Left, Right, Previous and Next. The direction words therefore differ
            /// between the arrow set and the coloured sets.
            /// </summary>
            public static readonly Icon Navigation_Arrow_Back = new EmbeddedVirtuallnkIcon("Navigation Arrow Back.png");
            public static readonly Icon Navigation_Arrow_Down = new EmbeddedVirtuallnkIcon("Navigation Arrow Down.png");
            public static readonly Icon Navigation_Arrow_Forward = new EmbeddedVirtuallnkIcon("Navigation Arrow Forward.png");
            public static readonly Icon Navigation_Arrow_Up = new EmbeddedVirtuallnkIcon("Navigation Arrow Up.png");
            /// <summary>
            /// Blue navigation has thirteen fields: eight compass directions plus First, Last,
            /// Next, Previous and Stop. Each is its own object, built at type initialization
            /// whether or not it is ever read.
            /// </summary>
            public static readonly Icon Navigation_Blue_Down_Left = new EmbeddedVirtuallnkIcon("Navigation Blue Down Left.png");
            public static readonly Icon Navigation_Blue_Down_Right = new EmbeddedVirtuallnkIcon("Navigation Blue Down Right.png");
            public static readonly Icon Navigation_Blue_Down = new EmbeddedVirtuallnkIcon("Navigation Blue Down.png");
            public static readonly Icon Navigation_Blue_First = new EmbeddedVirtuallnkIcon("Navigation Blue First.png");
            public static readonly Icon Navigation_Blue_Last = new EmbeddedVirtuallnkIcon("Navigation Blue Last.png");
            public static readonly Icon Navigation_Blue_Left = new EmbeddedVirtuallnkIcon("Navigation Blue Left.png");
            public static readonly Icon Navigation_Blue_Next = new EmbeddedVirtuallnkIcon("Navigation Blue Next.png");
            public static readonly Icon Navigation_Blue_Previous = new EmbeddedVirtuallnkIcon("Navigation Blue Previous.png");
            public static readonly Icon Navigation_Blue_Right = new EmbeddedVirtuallnkIcon("Navigation Blue Right.png");
            public static readonly Icon Navigation_Blue_Stop = new EmbeddedVirtuallnkIcon("Navigation Blue Stop.png");
            public static readonly Icon Navigation_Blue_Up_Left = new EmbeddedVirtuallnkIcon("Navigation Blue Up Left.png");
            public static readonly Icon Navigation_Blue_Up_Right = new EmbeddedVirtuallnkIcon("Navigation Blue Up Right.png");
            public static readonly Icon Navigation_Blue_Up = new EmbeddedVirtuallnkIcon("Navigation Blue Up.png");
            /// <summary>
            /// Green navigation repeats the same thirteen suffixes as Blue. Swapping colour is a
            /// change of the second word only, e.g. Navigation_Blue_Up_Left to
            /// Navigation_Green_Up_Left.
            /// </summary>
            public static readonly Icon Navigation_Green_Down_Left = new EmbeddedVirtuallnkIcon("Navigation Green Down Left.png");
            public static readonly Icon Navigation_Green_Down_Right = new EmbeddedVirtuallnkIcon("Navigation Green Down Right.png");
            public static readonly Icon Navigation_Green_Down = new EmbeddedVirtuallnkIcon("Navigation Green Down.png");
            public static readonly Icon Navigation_Green_First = new EmbeddedVirtuallnkIcon("Navigation Green First.png");
            public static readonly Icon Navigation_Green_Last = new EmbeddedVirtuallnkIcon("Navigation Green Last.png");
            public static readonly Icon Navigation_Green_Left = new EmbeddedVirtuallnkIcon("Navigation Green Left.png");
            public static readonly Icon Navigation_Green_Next = new EmbeddedVirtuallnkIcon("Navigation Green Next.png");
            public static readonly Icon Navigation_Green_Previous = new EmbeddedVirtuallnkIcon("Navigation Green Previous.png");
            public static readonly Icon Navigation_Green_Right = new EmbeddedVirtuallnkIcon("Navigation Green Right.png");
            public static readonly Icon Navigation_Green_Stop = new EmbeddedVirtuallnkIcon("Navigation Green Stop.png");
            public static readonly Icon Navigation_Green_Up_Left = new EmbeddedVirtuallnkIcon("Navigation Green Up Left.png");
            public static readonly Icon Navigation_Green_Up_Right = new EmbeddedVirtuallnkIcon("Navigation Green Up Right.png");
            public static readonly Icon Navigation_Green_Up = new EmbeddedVirtuallnkIcon("Navigation Green Up.png");
            public static readonly Icon Network_Hard_Drive = new EmbeddedVirtuallnkIcon("Network Hard Drive.png");
            public static readonly Icon Objects = new EmbeddedVirtuallnkIcon("Objects.png");
            public static readonly Icon Paste = new EmbeddedVirtuallnkIcon("Paste.png");
            public static readonly Icon PC_Connect = new EmbeddedVirtuallnkIcon("PC Connect.png");
            public static readonly Icon PC = new EmbeddedVirtuallnkIcon("PC.png");
            public static readonly Icon PC_Group = new EmbeddedVirtuallnkIcon("PC Group.png");
            /// <summary>
            /// PDA_2 has Connect and USB forms next to the bare PDA_2, while PDA_1 has only its
            /// bare form. The digit is part of the file name and so part of the field name.
            /// </summary>
            public static readonly Icon PDA_1 = new EmbeddedVirtuallnkIcon("PDA 1.png");
            public static readonly Icon PDA_2_Connect = new EmbeddedVirtuallnkIcon("PDA 2 Connect.png");
            public static readonly Icon PDA_2_USB = new EmbeddedVirtuallnkIcon("PDA 2 USB.png");
            public static readonly Icon PDA_2 = new EmbeddedVirtuallnkIcon("PDA 2.png");
            public static readonly Icon Picture_1 = new EmbeddedVirtuallnkIcon("Picture 1.png");
            public static readonly Icon Picture_2 = new EmbeddedVirtuallnkIcon("Picture 2.png");
            public static readonly Icon Planner = new EmbeddedVirtuallnkIcon("Planner.png");
            public static readonly Icon Portfolio = new EmbeddedVirtuallnkIcon("Portfolio.png");
            public static readonly Icon Post_Note = new EmbeddedVirtuallnkIcon("Post Note.png");
            public static readonly Icon Printer_Laser = new EmbeddedVirtuallnkIcon("Printer Laser.png");
            public static readonly Icon Printer = new EmbeddedVirtuallnkIcon("Printer.png");
            public static readonly Icon Process = new EmbeddedVirtuallnkIcon("Process.png");
            /// <summary>
            /// "Push Pin Not Pinned.png" has four spaces and gives four underscores, so the two pin
            /// states become Push_Pin_Not_Pinned and Push_Pin_Pinned, two fields from two files.
            /// </summary>
            public static readonly Icon Push_Pin_Not_Pinned = new EmbeddedVirtuallnkIcon("Push Pin Not Pinned.png");
            public static readonly Icon Push_Pin_Pinned = new EmbeddedVirtuallnkIcon("Push Pin Pinned.png");
            /// <summary>
            /// Recycle_Bin has two kinds of coloured variant, Full and Send, each in two colours,
            /// plus the bare Recycle_Bin. All five load different files.
            /// </summary>
            public static readonly Icon Recycle_Bin_Full_Blue = new EmbeddedVirtuallnkIcon("Recycle Bin Full Blue.png");
            public static readonly Icon Recycle_Bin_Full_Orange = new EmbeddedVirtuallnkIcon("Recycle Bin Full Orange.png");
            public static readonly Icon Recycle_Bin_Send_Green = new EmbeddedVirtuallnkIcon("Recycle Bin Send Green.png");
            public static readonly Icon Recycle_Bin_Send_Orange = new EmbeddedVirtuallnkIcon("Recycle Bin Send Orange.png");
            public static readonly Icon Recycle_Bin = new EmbeddedVirtuallnkIcon("Recycle Bin.png");
            public static readonly Icon Redo = new EmbeddedVirtuallnkIcon("Redo.png");
            public static readonly Icon Refresh = new EmbeddedVirtuallnkIcon("Refresh.png");
            public static readonly Icon Rename = new EmbeddedVirtuallnkIcon("Rename.png");
            public static readonly Icon Report = new EmbeddedVirtuallnkIcon("Report.png");
            /// <summary>
            /// Save_1 stands alone, then Save_All and Save_As each come with 1 and 2. BSN.Save has
            /// no number, so moving code between the two sets means changing the field name as well
            /// as the class.
            /// </summary>
            public static readonly Icon Save_1 = new EmbeddedVirtuallnkIcon("Save 1.png");
            public static readonly Icon Save_All_1 = new EmbeddedVirtuallnkIcon("Save All 1.png");
            public static readonly Icon Save_All_2 = new EmbeddedVirtuallnkIcon("Save All 2.png");
            public static readonly Icon Save_As_1 = new EmbeddedVirtuallnkIcon("Save As 1.png");
            public static readonly Icon Save_As_2 = new EmbeddedVirtuallnkIcon("Save As 2.png");
            public static readonly Icon Scanner = new EmbeddedVirtuallnkIcon("Scanner.png");
            public static readonly Icon Sign_Up = new EmbeddedVirtuallnkIcon("Sign Up.png");
            public static readonly Icon Sofa_Blue = new EmbeddedVirtuallnkIcon("Sofa Blue.png");
            public static readonly Icon Sofa_Orange = new EmbeddedVirtuallnkIcon("Sofa Orange.png");
            /// <summary>
            /// Sound fields put the colour second and the state (Mute or On) last, unlike Chair and
            /// Sofa, where the colour comes last. The word order of a name follows its file, not
            /// one rule.
            /// </summary>
            public static readonly Icon Sound_Blue_Mute = new EmbeddedVirtuallnkIcon("Sound Blue Mute.png");
            public static readonly Icon Sound_Blue_On = new EmbeddedVirtuallnkIcon("Sound Blue On.png");
            public static readonly Icon Sound_Green_Mute = new EmbeddedVirtuallnkIcon("Sound Green Mute.png");
            public static readonly Icon Sound_Green_On = new EmbeddedVirtuallnkIcon("Sound Green On.png");
            public static readonly Icon Speakers = new EmbeddedVirtuallnkIcon("Speakers.png");
            public static readonly Icon Spy_Glass_Left = new EmbeddedVirtuallnkIcon("Spy Glass Left.png");
            public static readonly Icon Spy_Glass_Right = new EmbeddedVirtuallnkIcon("Spy Glass Right.png");
            /// <summary>
            /// The Symbol_ fields run from Add to Warning, one word each after the stem.
            /// Symbol_Refresh is a different file from the plain Refresh field, and Symbol_Search
            /// from Find.
            /// </summary>
            public static readonly Icon Symbol_Add = new EmbeddedVirtuallnkIcon("Symbol Add.png");
            public static readonly Icon Symbol_Chat = new EmbeddedVirtuallnkIcon("Symbol Chat.png");
            public static readonly Icon Symbol_Check = new EmbeddedVirtuallnkIcon("Symbol Check.png");
            public static readonly Icon Symbol_Configuration = new EmbeddedVirtuallnkIcon("Symbol Configuration.png");
            public static readonly Icon Symbol_Delete = new EmbeddedVirtuallnkIcon("Symbol Delete.png");
            public static readonly Icon Symbol_Edit = new EmbeddedVirtuallnkIcon("Symbol Edit.png");
            public static readonly Icon Symbol_Error = new EmbeddedVirtuallnkIcon("Symbol Error.png");
            public static readonly Icon Symbol_Help = new EmbeddedVirtuallnkIcon("Symbol Help.png");
            public static readonly Icon Symbol_Information = new EmbeddedVirtuallnkIcon("Symbol Information.png");
            public static readonly Icon Symbol_Progress = new EmbeddedVirtuallnkIcon("Symbol Progress.png");
            public static readonly Icon Symbol_Refresh = new EmbeddedVirtuallnkIcon("Symbol Refresh.png");
            public static readonly Icon Symbol_Restricted = new EmbeddedVirtuallnkIcon("Symbol Restricted.png");
            public static readonly Icon Symbol_Search = new EmbeddedVirtuallnkIcon("Symbol Search.png");
            public static readonly Icon Symbol_Secured = new EmbeddedVirtuallnkIcon("Symbol Secured.png");
            public static readonly Icon Symbol_Stop = new EmbeddedVirtuallnkIcon("Symbol Stop.png");
            public static readonly Icon Symbol_Unsecured = new EmbeddedVirtuallnkIcon("Symbol Unsecured.png");
            public static readonly Icon Symbol_Warning = new EmbeddedVirtuallnkIcon("Symbol Warning.png");
            public static readonly Icon Systems = new EmbeddedVirtuallnkIcon("Systems.png");
            public static readonly Icon Task = new EmbeddedVirtuallnkIcon("Task.png");
            public static readonly Icon Technical_Support_Chat = new EmbeddedVirtuallnkIcon("Technical Support Chat.png");
            public static readonly Icon Technical_Support = new EmbeddedVirtuallnkIcon("Technical Support.png");
            public static readonly Icon Text_Ascending = new EmbeddedVirtuallnkIcon("Text Ascending.png");
            public static readonly Icon Text_Descending = new EmbeddedVirtuallnkIcon("Text Descending.png");
            public static readonly Icon Text_Document = new EmbeddedVirtuallnkIcon("Text Document.png");
            public static readonly Icon Thumbs_Down = new EmbeddedVirtuallnkIcon("Thumbs Down.png");
            public static readonly Icon Thumbs_Up = new EmbeddedVirtuallnkIcon("Thumbs Up.png");
            public static readonly Icon Time_1 = new EmbeddedVirtuallnkIcon("Time 1.png");
            public static readonly Icon Time_2 = new EmbeddedVirtuallnkIcon("Time 2.png");
            /// <summary>
            /// Toolbox_1 to Toolbox_3, like Time_1 and Time_2, are numbered variants. The number is
            /// text taken from the file name, so each variant needs its own field.
            /// </summary>
            public static readonly Icon Toolbox_1 = new EmbeddedVirtuallnkIcon("Toolbox 1.png");
            public static readonly Icon Toolbox_2 = new EmbeddedVirtuallnkIcon("Toolbox 2.png");
            public static readonly Icon Toolbox_3 = new EmbeddedVirtuallnkIcon("Toolbox 3.png");
            public static readonly Icon Tools = new EmbeddedVirtuallnkIcon("Tools.png");
            /// <summary>
            /// Trash has four suffixed forms, Closed, Full, In and Out, and no bare Trash field in
            /// this class, unlike BSN, where Trash is a single field.
            /// </summary>
            public static readonly Icon Trash_Closed = new EmbeddedVirtuallnkIcon("Trash Closed.png");
            public static readonly Icon Trash_Full = new EmbeddedVirtuallnkIcon("Trash Full.png");
            public static readonly Icon Trash_In = new EmbeddedVirtuallnkIcon("Trash In.png");
            public static readonly Icon Trash_Out = new EmbeddedVirtuallnkIcon("Trash Out.png");
            public static readonly Icon Undo = new EmbeddedVirtuallnkIcon("Undo.png");
            /// <summary>
            /// Business user fields exist only for Female 3 and 4 and for Male 1 to 5. The numbers
            /// come from the file names and are not contiguous across genders, so a caller cannot
            /// count from 1 for every kind.
            /// </summary>
            public static readonly Icon User_Business_Female_3 = new EmbeddedVirtuallnkIcon("User Business Female 3.png");
            public static readonly Icon User_Business_Female_4 = new EmbeddedVirtuallnkIcon("User Business Female 4.png");
            public static readonly Icon User_Business_Male_1 = new EmbeddedVirtuallnkIcon("User Business Male 1.png");
            public static readonly Icon User_Business_Male_2 = new EmbeddedVirtuallnkIcon("User Business Male 2.png");
            public static readonly Icon User_Business_Male_3 = new EmbeddedVirtuallnkIcon("User Business Male 3.png");
            public static readonly Icon User_Business_Male_4 = new EmbeddedVirtuallnkIcon("User Business Male 4.png");
            public static readonly Icon User_Business_Male_5 = new EmbeddedVirtuallnkIcon("User Business Male 5.png");
            public static readonly Icon User_Casual_Male_1 = new EmbeddedVirtuallnkIcon("User Casual Male 1.png");
            public static readonly Icon User_Casual_Male_2 = new EmbeddedVirtuallnkIcon("User Casual Male 2.png");
            public static readonly Icon User_Home_Female_2 = new EmbeddedVirtuallnkIcon("User Home Female 2.png");
            public static readonly Icon User_Home_Male_1 = new EmbeddedVirtuallnkIcon("User Home Male 1.png");
            public static readonly Icon User_Labor_Female_2 = new EmbeddedVirtuallnkIcon("User Labor Female 2.png");
            public static readonly Icon User_Labor_Male_1 = new EmbeddedVirtuallnkIcon("User Labor Male 1.png");
            public static readonly Icon User_List_1 = new EmbeddedVirtuallnkIcon("User List 1.png");
            /// <summary>
            /// User_List_10 sits between User_List_1 and User_List_2 because the file names compare
            /// character by character. After "User List 1", '.' (0x2E) sorts before '0' (0x30),
            /// which sorts before the '2' of the next name. The digits are text, not numbers.
            /// </summary>
            public static readonly Icon User_List_10 = new EmbeddedVirtuallnkIcon("User List 10.png");
            public static readonly Icon User_List_2 = new EmbeddedVirtuallnkIcon("User List 2.png");
            public static readonly Icon User_List_3 = new EmbeddedVirtuallnkIcon("User List 3.png");
            public static readonly Icon User_List_4 = new EmbeddedVirtuallnkIcon("User List 4.png");
            public static readonly Icon User_List_5 = new EmbeddedVirtuallnkIcon("User List 5.png");
            public static readonly Icon User_List_6 = new EmbeddedVirtuallnkIcon("User List 6.png");
            public static readonly Icon User_List_7 = new EmbeddedVirtuallnkIcon("User List 7.png");
            public static readonly Icon User_List_8 = new EmbeddedVirtuallnkIcon("User List 8.png");
            public static readonly Icon User_List_9 = new EmbeddedVirtuallnkIcon("User List 9.png");
            public static readonly Icon Waste_Basket = new EmbeddedVirtuallnkIcon("Waste Basket.png");
            public static readonly Icon Webcam = new EmbeddedVirtuallnkIcon("Webcam.png");
            /// <summary>
            /// The Window_ fields name an action or state in their last word. Window_FullScreen
            /// keeps its inner capital S because letter case is copied unchanged from "Window
            /// FullScreen.png".
            /// </summary>
            public static readonly Icon Window_Add = new EmbeddedVirtuallnkIcon("Window Add.png");
            public static readonly Icon Window_Cascade = new EmbeddedVirtuallnkIcon("Window Cascade.png");
            public static readonly Icon Window_Chat = new EmbeddedVirtuallnkIcon("Window Chat.png");
            public static readonly Icon Window_Check = new EmbeddedVirtuallnkIcon("Window Check.png");
            public static readonly Icon Window_Command = new EmbeddedVirtuallnkIcon("Window Command.png");
            public static readonly Icon Window_Configuration = new EmbeddedVirtuallnkIcon("Window Configuration.png");
            public static readonly Icon Window_Delete = new EmbeddedVirtuallnkIcon("Window Delete.png");
            public static readonly Icon Window_Dialog = new EmbeddedVirtuallnkIcon("Window Dialog.png");
            public static readonly Icon Window_Dock = new EmbeddedVirtuallnkIcon("Window Dock.png");
            public static readonly Icon Window_Edit = new EmbeddedVirtuallnkIcon("Window Edit.png");
            public static readonly Icon Window_Error = new EmbeddedVirtuallnkIcon("Window Error.png");
            public static readonly Icon Window_Favorite = new EmbeddedVirtuallnkIcon("Window Favorite.png");
            public static readonly Icon Window_Find = new EmbeddedVirtuallnkIcon("Window Find.png");
            public static readonly Icon Window_FullScreen = new EmbeddedVirtuallnkIcon("Window FullScreen.png");
            public static readonly Icon Window_Help = new EmbeddedVirtuallnkIcon("Window Help.png");
            public static readonly Icon Window_Idea = new EmbeddedVirtuallnkIcon("Window Idea.png");
            public static readonly Icon Window_Information = new EmbeddedVirtuallnkIcon("Window Information.png");
            /// <summary>
            /// Window_Left_Pane and Window_Right_Pane, like the Split_Horizontal and Split_Vertical
            /// pair further on, turn each space into its own underscore, so a three-word file name
            /// gives a three-part identifier.
            /// </summary>
            public static readonly Icon Window_Left_Pane = new EmbeddedVirtuallnkIcon("Window Left Pane.png");
            public static readonly Icon Window_Online = new EmbeddedVirtuallnkIcon("Window Online.png");
            public static readonly Icon Window_Refresh = new EmbeddedVirtuallnkIcon("Window Refresh.png");
            public static readonly Icon Window_Restricted = new EmbeddedVirtuallnkIcon("Window Restricted.png");
            public static readonly Icon Window_Right_Pane = new EmbeddedVirtuallnkIcon("Window Right Pane.png");
            public static readonly Icon Window_Search = new EmbeddedVirtuallnkIcon("Window Search.png");
            public static readonly Icon Window_Secured = new EmbeddedVirtuallnkIcon("Window Secured.png");
            public static readonly Icon Window_Split_Horizontal = new EmbeddedVirtuallnkIcon("Window Split Horizontal.png");
            public static readonly Icon Window_Split_Vertical = new EmbeddedVirtuallnkIcon("Window Split Vertical.png");
            public static readonly Icon Window_Tile = new EmbeddedVirtuallnkIcon("Window Tile.png");
            public static readonly Icon Window_Undock = new EmbeddedVirtuallnkIcon("Window Undock.png");
            public static readonly Icon Window_Warning = new EmbeddedVirtuallnkIcon("Window Warning.png");
            /// <summary>
            /// The bare Window field loads "Window.png" and is independent of every Window_ form
            /// above it.
            /// </summary>
            public static readonly Icon Window = new EmbeddedVirtuallnkIcon("Window.png");
            /// <summary>
            /// Windows_Automatic and Windows close the class; Windows differs from Window by one
            /// letter and loads a different file. A new entry needs a file name string and an
            /// identifier unique in this class. It also adds one more object to the work done when
            /// Virtuallnk first initializes.
            /// </summary>
            public static readonly Icon Windows_Automatic = new EmbeddedVirtuallnkIcon("Windows Automatic.png");
            public static readonly Icon Windows = new EmbeddedVirtuallnkIcon("Windows.png");
        }
    }
}
