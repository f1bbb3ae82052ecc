/*
 * Defines string keys for sound clips that are passed to SoundManager, so callers do not spell the
 * clip names inline.
 */
namespace JALRERA.Manager
{
    public class SoundCode
    {
        /// <summary>
        /// BGM_ keys are meant for PlayBGM and SE_ keys for PlaySE, as GameManager uses them.
        /// </summary>
        public const string BGM_Home         = "home";
        public const string BGM_Quiz         = "quiz";

        public const string SE_System_OK     = "system_ok";
        public const string SE_System_Cancel = "system_cancel";

        public const string SE_Quiz_Correct = "quiz_correct";
        public const string SE_Quiz_Wrong = "quiz_wrong";

		public const string SE_Text_Key_Type = "text_key_type";

		public const string SE_Baloon     = "baloon";
		public const string SE_Object_Clear     = "object_clear";
		public const string SE_Duster     = "duster";
		public const string SE_Maris_Help     = "maris_help";

		public const string SE_Gacha		= "gacha";
		public const string SE_Gacha_Jingle	= "gacha_jingle";

		public const string SE_Ticket_Get	= "ticket_get";
		public const string SE_Ticket_Use	= "ticket_use";
		public const string SE_Charm_Up	    = "charm_up";

		public const string SE_Transitions = "transitions";
    }
}
