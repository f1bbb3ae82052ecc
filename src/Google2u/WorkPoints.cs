/*
 * Defines 240 fixed WorkPointsRow entries, each built from five text arguments, created once and
 * shared through WorkPoints.Instance. The rows run in 24 blocks of ten. The second argument is the
 * block number and the third counts 1 to 10 inside the block. The fourth and fifth arguments
 * follow a pattern that repeats every five blocks. Lookups turn a rowIds value, or its parsed
 * name, into an integer and use it directly as the Rows index, so the enum, rowNames and the Add
 * order must stay aligned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	////Singleton class
	public sealed class WorkPoints : IGoogle2uDB
	{
		/// <summary>
		/// Members carry no explicit values, so each one's value is its number minus one, from ID_1
		/// = 0 to ID_240 = 239. Inserting or reordering a member shifts every later value and so
		/// the row it reaches; a new member must go at the end, together with a matching Add call
		/// and rowNames entry.
		/// </summary>
		public enum rowIds {
			ID_1,
			ID_2,
			ID_3,
			ID_4,
			ID_5,
			ID_6,
			ID_7,
			ID_8,
			ID_9,
			ID_10,
			ID_11,
			ID_12,
			ID_13,
			ID_14,
			ID_15,
			ID_16,
			ID_17,
			ID_18,
			ID_19,
			ID_20,
			ID_21,
			ID_22,
			ID_23,
			ID_24,
			ID_25,
			ID_26,
			ID_27,
			ID_28,
			ID_29,
			ID_30,
			ID_31,
			ID_32,
			ID_33,
			ID_34,
			ID_35,
			ID_36,
			ID_37,
			ID_38,
			ID_39,
			ID_40,
			ID_41,
			ID_42,
			ID_43,
			ID_44,
			ID_45,
			ID_46,
			ID_47,
			ID_48,
			ID_49,
			/// <summary>
			/// Value 49 reaches the row with second argument 5 and third argument 10, which ends
			/// the first five-block cycle.
			/// </summary>
			ID_50,
			ID_51,
			ID_52,
			ID_53,
			ID_54,
			ID_55,
			ID_56,
			ID_57,
			ID_58,
			ID_59,
			ID_60,
			ID_61,
			ID_62,
			ID_63,
			ID_64,
			ID_65,
			ID_66,
			ID_67,
			ID_68,
			ID_69,
			ID_70,
			ID_71,
			ID_72,
			ID_73,
			ID_74,
			ID_75,
			ID_76,
			ID_77,
			ID_78,
			ID_79,
			ID_80,
			ID_81,
			ID_82,
			ID_83,
			ID_84,
			ID_85,
			ID_86,
			ID_87,
			ID_88,
			ID_89,
			ID_90,
			ID_91,
			ID_92,
			ID_93,
			ID_94,
			ID_95,
			ID_96,
			ID_97,
			ID_98,
			ID_99,
			/// <summary>
			/// Value 99, the last row of block 10. Enum.Parse("ID_100") resolves here, while "ID_0"
			/// and "ID_241" are not members.
			/// </summary>
			ID_100,
			ID_101,
			ID_102,
			ID_103,
			ID_104,
			ID_105,
			ID_106,
			ID_107,
			ID_108,
			ID_109,
			ID_110,
			ID_111,
			ID_112,
			ID_113,
			ID_114,
			ID_115,
			ID_116,
			ID_117,
			ID_118,
			ID_119,
			ID_120,
			ID_121,
			ID_122,
			ID_123,
			ID_124,
			ID_125,
			ID_126,
			ID_127,
			ID_128,
			ID_129,
			ID_130,
			ID_131,
			ID_132,
			ID_133,
			ID_134,
			ID_135,
			ID_136,
			ID_137,
			ID_138,
			ID_139,
			ID_140,
			ID_141,
			ID_142,
			ID_143,
			ID_144,
			ID_145,
			ID_146,
			ID_147,
			ID_148,
			ID_149,
			ID_150,
			ID_151,
			ID_152,
			ID_153,
			ID_154,
			ID_155,
			ID_156,
			ID_157,
			ID_158,
			ID_159,
			ID_160,
			ID_161,
			ID_162,
			ID_163,
			ID_164,
			ID_165,
			ID_166,
			ID_167,
			ID_168,
			ID_169,
			ID_170,
			ID_171,
			ID_172,
			ID_173,
			ID_174,
			ID_175,
			ID_176,
			ID_177,
			ID_178,
			ID_179,
			ID_180,
			ID_181,
			ID_182,
			ID_183,
			ID_184,
			ID_185,
			ID_186,
			ID_187,
			ID_188,
			ID_189,
			ID_190,
			ID_191,
			ID_192,
			ID_193,
			ID_194,
			ID_195,
			ID_196,
			ID_197,
			ID_198,
			ID_199,
			ID_200,
			ID_201,
			ID_202,
			ID_203,
			ID_204,
			ID_205,
			ID_206,
			ID_207,
			ID_208,
			ID_209,
			ID_210,
			ID_211,
			ID_212,
			ID_213,
			ID_214,
			ID_215,
			ID_216,
			ID_217,
			ID_218,
			ID_219,
			ID_220,
			ID_221,
			ID_222,
			ID_223,
			ID_224,
			ID_225,
			ID_226,
			ID_227,
			ID_228,
			ID_229,
			ID_230,
			ID_231,
			ID_232,
			ID_233,
			ID_234,
			ID_235,
			ID_236,
			ID_237,
			ID_238,
			ID_239,
			/// <summary>
			/// The last member has value 239, which is also the last valid Rows index, because the
			/// constructor adds exactly 240 rows.
			/// </summary>
			ID_240,
		}

		/// <summary>
		/// Holds the member names in rowIds order, so rowNames[i] is the name of Rows[i] and
		/// Enum.Parse of rowNames[i] gives i. The array is public and separate from the enum, so
		/// changing an entry does not change what Enum.Parse accepts.
		/// </summary>
		public string[] rowNames = {"ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10","ID_11","ID_12","ID_13","ID_14","ID_15","ID_16","ID_17","ID_18","ID_19","ID_20","ID_21","ID_22","ID_23","ID_24","ID_25","ID_26","ID_27","ID_28","ID_29","ID_30","ID_31","ID_32","ID_33","ID_34","ID_35","ID_36","ID_37","ID_38","ID_39","ID_40","ID_41","ID_42","ID_43","ID_44","ID_45","ID_46","ID_47","ID_48","ID_49","ID_50","ID_51","ID_52","ID_53","ID_54","ID_55","ID_56","ID_57","ID_58","ID_59","ID_60","ID_61","ID_62","ID_63","ID_64","ID_65","ID_66","ID_67","ID_68","ID_69","ID_70","ID_71","ID_72","ID_73","ID_74","ID_75","ID_76","ID_77","ID_78","ID_79","ID_80","ID_81","ID_82","ID_83","ID_84","ID_85","ID_86","ID_87","ID_88","ID_89","ID_90","ID_91","ID_92","ID_93","ID_94","ID_95","ID_96","ID_97","ID_98","ID_99","ID_100","ID_101","ID_102","ID_103","ID_104","ID_105","ID_106","ID_107","ID_108","ID_109","ID_110","ID_111","ID_112","ID_113","ID_114","ID_115","ID_116","ID_117","ID_118","ID_119","ID_120","ID_121","ID_122","ID_123","ID_124","ID_125","ID_126","ID_127","ID_128","ID_129","ID_130","ID_131","ID_132","ID_133","ID_134","ID_135","ID_136","ID_137","ID_138","ID_139","ID_140","ID_141","ID_142","ID_143","ID_144","ID_145","ID_146","ID_147","ID_148","ID_149","ID_150","ID_151","ID_152","ID_153","ID_154","ID_155","ID_156","ID_157","ID_158","ID_159","ID_160","ID_161","ID_162","ID_163","ID_164","ID_165","ID_166","ID_167","ID_168","ID_169","ID_170","ID_171","ID_172","ID_173","ID_174","ID_175","ID_176","ID_177","ID_178","ID_179","ID_180","ID_181","ID_182","ID_183","ID_184","ID_185","ID_186","ID_187","ID_188","ID_189","ID_190","ID_191","ID_192","ID_193","ID_194","ID_195","ID_196","ID_197","ID_198","ID_199","ID_200","ID_201","ID_202","ID_203","ID_204","ID_205","ID_206","ID_207","ID_208","ID_209","ID_210","ID_211","ID_212","ID_213","ID_214","ID_215","ID_216","ID_217","ID_218","ID_219","ID_220","ID_221","ID_222","ID_223","ID_224","ID_225","ID_226","ID_227","ID_228","ID_229","ID_230","ID_231","ID_232","ID_233","ID_234","ID_235","ID_236","ID_237","ID_238","ID_239","ID_240"};

		/// <summary>
		/// Filled by the private constructor in rowIds order. Because the list is public and
		/// mutable, inserting or removing an entry would make later enum values reach different
		/// rows or fall past the end.
		/// </summary>
		public List<WorkPointsRow> Rows = new List<WorkPointsRow>();

		//Constructor
		private WorkPoints()
		{
			// Each Add passes the row's rowIds name first, then four numbers as text. Within a
			// block, the fourth argument is the third multiplied by a step. The step and the fifth
			// argument depend on the block's place in a five-block cycle: 10 and 1, 15 and 2, 20
			// and 3, 25 and 4, then 30 and 4. In this first block the step is 10, so third values
			// 1 to 10 give 10 to 100.
			Rows.Add(new WorkPointsRow("ID_1","1","1","10","1"));
			Rows.Add(new WorkPointsRow("ID_2","1","2","20","1"));
			Rows.Add(new WorkPointsRow("ID_3","1","3","30","1"));
			Rows.Add(new WorkPointsRow("ID_4","1","4","40","1"));
			Rows.Add(new WorkPointsRow("ID_5","1","5","50","1"));
			Rows.Add(new WorkPointsRow("ID_6","1","6","60","1"));
			Rows.Add(new WorkPointsRow("ID_7","1","7","70","1"));
			Rows.Add(new WorkPointsRow("ID_8","1","8","80","1"));
			Rows.Add(new WorkPointsRow("ID_9","1","9","90","1"));
			Rows.Add(new WorkPointsRow("ID_10","1","10","100","1"));
			// Block 2 uses step 15 with fifth argument 2, so a third argument of 7 gives 7 × 15 =
			// 105, as in ID_17.
			Rows.Add(new WorkPointsRow("ID_11","2","1","15","2"));
			Rows.Add(new WorkPointsRow("ID_12","2","2","30","2"));
			Rows.Add(new WorkPointsRow("ID_13","2","3","45","2"));
			Rows.Add(new WorkPointsRow("ID_14","2","4","60","2"));
			Rows.Add(new WorkPointsRow("ID_15","2","5","75","2"));
			Rows.Add(new WorkPointsRow("ID_16","2","6","90","2"));
			Rows.Add(new WorkPointsRow("ID_17","2","7","105","2"));
			Rows.Add(new WorkPointsRow("ID_18","2","8","120","2"));
			Rows.Add(new WorkPointsRow("ID_19","2","9","135","2"));
			Rows.Add(new WorkPointsRow("ID_20","2","10","150","2"));
			// Block 3 uses step 20 with fifth argument 3, so the block ends at 10 × 20 = 200.
			Rows.Add(new WorkPointsRow("ID_21","3","1","20","3"));
			Rows.Add(new WorkPointsRow("ID_22","3","2","40","3"));
			Rows.Add(new WorkPointsRow("ID_23","3","3","60","3"));
			Rows.Add(new WorkPointsRow("ID_24","3","4","80","3"));
			Rows.Add(new WorkPointsRow("ID_25","3","5","100","3"));
			Rows.Add(new WorkPointsRow("ID_26","3","6","120","3"));
			Rows.Add(new WorkPointsRow("ID_27","3","7","140","3"));
			Rows.Add(new WorkPointsRow("ID_28","3","8","160","3"));
			Rows.Add(new WorkPointsRow("ID_29","3","9","180","3"));
			Rows.Add(new WorkPointsRow("ID_30","3","10","200","3"));
			// Block 4 uses step 25 with fifth argument 4; ID_37 gives 7 × 25 = 175.
			Rows.Add(new WorkPointsRow("ID_31","4","1","25","4"));
			Rows.Add(new WorkPointsRow("ID_32","4","2","50","4"));
			Rows.Add(new WorkPointsRow("ID_33","4","3","75","4"));
			Rows.Add(new WorkPointsRow("ID_34","4","4","100","4"));
			Rows.Add(new WorkPointsRow("ID_35","4","5","125","4"));
			Rows.Add(new WorkPointsRow("ID_36","4","6","150","4"));
			Rows.Add(new WorkPointsRow("ID_37","4","7","175","4"));
			Rows.Add(new WorkPointsRow("ID_38","4","8","200","4"));
			Rows.Add(new WorkPointsRow("ID_39","4","9","225","4"));
			Rows.Add(new WorkPointsRow("ID_40","4","10","250","4"));
			// Block 5 closes the cycle with step 30 but keeps fifth argument 4, the same as block
			// 4. The fifth argument alone therefore does not tell blocks 4 and 5 apart.
			Rows.Add(new WorkPointsRow("ID_41","5","1","30","4"));
			Rows.Add(new WorkPointsRow("ID_42","5","2","60","4"));
			Rows.Add(new WorkPointsRow("ID_43","5","3","90","4"));
			Rows.Add(new WorkPointsRow("ID_44","5","4","120","4"));
			Rows.Add(new WorkPointsRow("ID_45","5","5","150","4"));
			Rows.Add(new WorkPointsRow("ID_46","5","6","180","4"));
			Rows.Add(new WorkPointsRow("ID_47","5","7","210","4"));
			Rows.Add(new WorkPointsRow("ID_48","5","8","240","4"));
			Rows.Add(new WorkPointsRow("ID_49","5","9","270","4"));
			Rows.Add(new WorkPointsRow("ID_50","5","10","300","4"));
			// Block 6 restarts the cycle with block 1's step 10 and fifth argument 1. From here
			// on, the block number modulo 5 picks the step: remainder 1 gives 10, 2 gives 15, 3
			// gives 20, 4 gives 25, and 0 gives 30.
			Rows.Add(new WorkPointsRow("ID_51","6","1","10","1"));
			Rows.Add(new WorkPointsRow("ID_52","6","2","20","1"));
			Rows.Add(new WorkPointsRow("ID_53","6","3","30","1"));
			Rows.Add(new WorkPointsRow("ID_54","6","4","40","1"));
			Rows.Add(new WorkPointsRow("ID_55","6","5","50","1"));
			Rows.Add(new WorkPointsRow("ID_56","6","6","60","1"));
			Rows.Add(new WorkPointsRow("ID_57","6","7","70","1"));
			Rows.Add(new WorkPointsRow("ID_58","6","8","80","1"));
			Rows.Add(new WorkPointsRow("ID_59","6","9","90","1"));
			Rows.Add(new WorkPointsRow("ID_60","6","10","100","1"));
			Rows.Add(new WorkPointsRow("ID_61","7","1","15","2"));
			Rows.Add(new WorkPointsRow("ID_62","7","2","30","2"));
			Rows.Add(new WorkPointsRow("ID_63","7","3","45","2"));
			Rows.Add(new WorkPointsRow("ID_64","7","4","60","2"));
			Rows.Add(new WorkPointsRow("ID_65","7","5","75","2"));
			Rows.Add(new WorkPointsRow("ID_66","7","6","90","2"));
			Rows.Add(new WorkPointsRow("ID_67","7","7","105","2"));
			Rows.Add(new WorkPointsRow("ID_68","7","8","120","2"));
			Rows.Add(new WorkPointsRow("ID_69","7","9","135","2"));
			Rows.Add(new WorkPointsRow("ID_70","7","10","150","2"));
			Rows.Add(new WorkPointsRow("ID_71","8","1","20","3"));
			Rows.Add(new WorkPointsRow("ID_72","8","2","40","3"));
			Rows.Add(new WorkPointsRow("ID_73","8","3","60","3"));
			Rows.Add(new WorkPointsRow("ID_74","8","4","80","3"));
			Rows.Add(new WorkPointsRow("ID_75","8","5","100","3"));
			Rows.Add(new WorkPointsRow("ID_76","8","6","120","3"));
			Rows.Add(new WorkPointsRow("ID_77","8","7","140","3"));
			Rows.Add(new WorkPointsRow("ID_78","8","8","160","3"));
			Rows.Add(new WorkPointsRow("ID_79","8","9","180","3"));
			Rows.Add(new WorkPointsRow("ID_80","8","10","200","3"));
			// Block 9 has remainder 4, so it uses step 25 and fifth argument 4; ID_85 gives 5 × 25
			// = 125.
			Rows.Add(new WorkPointsRow("ID_81","9","1","25","4"));
			Rows.Add(new WorkPointsRow("ID_82","9","2","50","4"));
			Rows.Add(new WorkPointsRow("ID_83","9","3","75","4"));
			Rows.Add(new WorkPointsRow("ID_84","9","4","100","4"));
			Rows.Add(new WorkPointsRow("ID_85","9","5","125","4"));
			Rows.Add(new WorkPointsRow("ID_86","9","6","150","4"));
			Rows.Add(new WorkPointsRow("ID_87","9","7","175","4"));
			Rows.Add(new WorkPointsRow("ID_88","9","8","200","4"));
			Rows.Add(new WorkPointsRow("ID_89","9","9","225","4"));
			Rows.Add(new WorkPointsRow("ID_90","9","10","250","4"));
			// Block 10 has remainder 0, so it uses step 30 and reaches 300 at ID_100.
			Rows.Add(new WorkPointsRow("ID_91","10","1","30","4"));
			Rows.Add(new WorkPointsRow("ID_92","10","2","60","4"));
			Rows.Add(new WorkPointsRow("ID_93","10","3","90","4"));
			Rows.Add(new WorkPointsRow("ID_94","10","4","120","4"));
			Rows.Add(new WorkPointsRow("ID_95","10","5","150","4"));
			Rows.Add(new WorkPointsRow("ID_96","10","6","180","4"));
			Rows.Add(new WorkPointsRow("ID_97","10","7","210","4"));
			Rows.Add(new WorkPointsRow("ID_98","10","8","240","4"));
			Rows.Add(new WorkPointsRow("ID_99","10","9","270","4"));
			Rows.Add(new WorkPointsRow("ID_100","10","10","300","4"));
			// Block 11 has remainder 1 and repeats block 1 exactly in its last three arguments.
			Rows.Add(new WorkPointsRow("ID_101","11","1","10","1"));
			Rows.Add(new WorkPointsRow("ID_102","11","2","20","1"));
			Rows.Add(new WorkPointsRow("ID_103","11","3","30","1"));
			Rows.Add(new WorkPointsRow("ID_104","11","4","40","1"));
			Rows.Add(new WorkPointsRow("ID_105","11","5","50","1"));
			Rows.Add(new WorkPointsRow("ID_106","11","6","60","1"));
			Rows.Add(new WorkPointsRow("ID_107","11","7","70","1"));
			Rows.Add(new WorkPointsRow("ID_108","11","8","80","1"));
			Rows.Add(new WorkPointsRow("ID_109","11","9","90","1"));
			Rows.Add(new WorkPointsRow("ID_110","11","10","100","1"));
			Rows.Add(new WorkPointsRow("ID_111","12","1","15","2"));
			Rows.Add(new WorkPointsRow("ID_112","12","2","30","2"));
			Rows.Add(new WorkPointsRow("ID_113","12","3","45","2"));
			Rows.Add(new WorkPointsRow("ID_114","12","4","60","2"));
			Rows.Add(new WorkPointsRow("ID_115","12","5","75","2"));
			Rows.Add(new WorkPointsRow("ID_116","12","6","90","2"));
			Rows.Add(new WorkPointsRow("ID_117","12","7","105","2"));
			Rows.Add(new WorkPointsRow("ID_118","12","8","120","2"));
			Rows.Add(new WorkPointsRow("ID_119","12","9","135","2"));
			Rows.Add(new WorkPointsRow("ID_120","12","10","150","2"));
			Rows.Add(new WorkPointsRow("ID_121","13","1","20","3"));
			Rows.Add(new WorkPointsRow("ID_122","13","2","40","3"));
			Rows.Add(new WorkPointsRow("ID_123","13","3","60","3"));
			Rows.Add(new WorkPointsRow("ID_124","13","4","80","3"));
			Rows.Add(new WorkPointsRow("ID_125","13","5","100","3"));
			Rows.Add(new WorkPointsRow("ID_126","13","6","120","3"));
			Rows.Add(new WorkPointsRow("ID_127","13","7","140","3"));
			Rows.Add(new WorkPointsRow("ID_128","13","8","160","3"));
			Rows.Add(new WorkPointsRow("ID_129","13","9","180","3"));
			Rows.Add(new WorkPointsRow("ID_130","13","10","200","3"));
			Rows.Add(new WorkPointsRow("ID_131","14","1","25","4"));
			Rows.Add(new WorkPointsRow("ID_132","14","2","50","4"));
			Rows.Add(new WorkPointsRow("ID_133","14","3","75","4"));
			Rows.Add(new WorkPointsRow("ID_134","14","4","100","4"));
			Rows.Add(new WorkPointsRow("ID_135","14","5","125","4"));
			Rows.Add(new WorkPointsRow("ID_136","14","6","150","4"));
			Rows.Add(new WorkPointsRow("ID_137","14","7","175","4"));
			Rows.Add(new WorkPointsRow("ID_138","14","8","200","4"));
			Rows.Add(new WorkPointsRow("ID_139","14","9","225","4"));
			Rows.Add(new WorkPointsRow("ID_140","14","10","250","4"));
			Rows.Add(new WorkPointsRow("ID_141","15","1","30","4"));
			Rows.Add(new WorkPointsRow("ID_142","15","2","60","4"));
			Rows.Add(new WorkPointsRow("ID_143","15","3","90","4"));
			Rows.Add(new WorkPointsRow("ID_144","15","4","120","4"));
			Rows.Add(new WorkPointsRow("ID_145","15","5","150","4"));
			Rows.Add(new WorkPointsRow("ID_146","15","6","180","4"));
			Rows.Add(new WorkPointsRow("ID_147","15","7","210","4"));
			Rows.Add(new WorkPointsRow("ID_148","15","8","240","4"));
			Rows.Add(new WorkPointsRow("ID_149","15","9","270","4"));
			Rows.Add(new WorkPointsRow("ID_150","15","10","300","4"));
			Rows.Add(new WorkPointsRow("ID_151","16","1","10","1"));
			Rows.Add(new WorkPointsRow("ID_152","16","2","20","1"));
			Rows.Add(new WorkPointsRow("ID_153","16","3","30","1"));
			Rows.Add(new WorkPointsRow("ID_154","16","4","40","1"));
			Rows.Add(new WorkPointsRow("ID_155","16","5","50","1"));
			Rows.Add(new WorkPointsRow("ID_156","16","6","60","1"));
			Rows.Add(new WorkPointsRow("ID_157","16","7","70","1"));
			Rows.Add(new WorkPointsRow("ID_158","16","8","80","1"));
			Rows.Add(new WorkPointsRow("ID_159","16","9","90","1"));
			Rows.Add(new WorkPointsRow("ID_160","16","10","100","1"));
			Rows.Add(new WorkPointsRow("ID_161","17","1","15","2"));
			Rows.Add(new WorkPointsRow("ID_162","17","2","30","2"));
			Rows.Add(new WorkPointsRow("ID_163","17","3","45","2"));
			Rows.Add(new WorkPointsRow("ID_164","17","4","60","2"));
			Rows.Add(new WorkPointsRow("ID_165","17","5","75","2"));
			Rows.Add(new WorkPointsRow("ID_166","17","6","90","2"));
			Rows.Add(new WorkPointsRow("ID_167","17","7","105","2"));
			Rows.Add(new WorkPointsRow("ID_168","17","8","120","2"));
			Rows.Add(new WorkPointsRow("ID_169","17","9","135","2"));
			Rows.Add(new WorkPointsRow("ID_170","17","10","150","2"));
			Rows.Add(new WorkPointsRow("ID_171","18","1","20","3"));
			Rows.Add(new WorkPointsRow("ID_172","18","2","40","3"));
			Rows.Add(new WorkPointsRow("ID_173","18","3","60","3"));
			Rows.Add(new WorkPointsRow("ID_174","18","4","80","3"));
			Rows.Add(new WorkPointsRow("ID_175","18","5","100","3"));
			Rows.Add(new WorkPointsRow("ID_176","18","6","120","3"));
			Rows.Add(new WorkPointsRow("ID_177","18","7","140","3"));
			Rows.Add(new WorkPointsRow("ID_178","18","8","160","3"));
			Rows.Add(new WorkPointsRow("ID_179","18","9","180","3"));
			Rows.Add(new WorkPointsRow("ID_180","18","10","200","3"));
			Rows.Add(new WorkPointsRow("ID_181","19","1","25","4"));
			Rows.Add(new WorkPointsRow("ID_182","19","2","50","4"));
			Rows.Add(new WorkPointsRow("ID_183","19","3","75","4"));
			Rows.Add(new WorkPointsRow("ID_184","19","4","100","4"));
			Rows.Add(new WorkPointsRow("ID_185","19","5","125","4"));
			Rows.Add(new WorkPointsRow("ID_186","19","6","150","4"));
			Rows.Add(new WorkPointsRow("ID_187","19","7","175","4"));
			Rows.Add(new WorkPointsRow("ID_188","19","8","200","4"));
			Rows.Add(new WorkPointsRow("ID_189","19","9","225","4"));
			Rows.Add(new WorkPointsRow("ID_190","19","10","250","4"));
			// Block 20 has remainder 0, so it uses step 30; ID_199 gives 9 × 30 = 270.
			Rows.Add(new WorkPointsRow("ID_191","20","1","30","4"));
			Rows.Add(new WorkPointsRow("ID_192","20","2","60","4"));
			Rows.Add(new WorkPointsRow("ID_193","20","3","90","4"));
			Rows.Add(new WorkPointsRow("ID_194","20","4","120","4"));
			Rows.Add(new WorkPointsRow("ID_195","20","5","150","4"));
			Rows.Add(new WorkPointsRow("ID_196","20","6","180","4"));
			Rows.Add(new WorkPointsRow("ID_197","20","7","210","4"));
			Rows.Add(new WorkPointsRow("ID_198","20","8","240","4"));
			Rows.Add(new WorkPointsRow("ID_199","20","9","270","4"));
			Rows.Add(new WorkPointsRow("ID_200","20","10","300","4"));
			Rows.Add(new WorkPointsRow("ID_201","21","1","10","1"));
			Rows.Add(new WorkPointsRow("ID_202","21","2","20","1"));
			Rows.Add(new WorkPointsRow("ID_203","21","3","30","1"));
			Rows.Add(new WorkPointsRow("ID_204","21","4","40","1"));
			Rows.Add(new WorkPointsRow("ID_205","21","5","50","1"));
			Rows.Add(new WorkPointsRow("ID_206","21","6","60","1"));
			Rows.Add(new WorkPointsRow("ID_207","21","7","70","1"));
			Rows.Add(new WorkPointsRow("ID_208","21","8","80","1"));
			Rows.Add(new WorkPointsRow("ID_209","21","9","90","1"));
			Rows.Add(new WorkPointsRow("ID_210","21","10","100","1"));
			Rows.Add(new WorkPointsRow("ID_211","22","1","15","2"));
			Rows.Add(new WorkPointsRow("ID_212","22","2","30","2"));
			Rows.Add(new WorkPointsRow("ID_213","22","3","45","2"));
			Rows.Add(new WorkPointsRow("ID_214","22","4","60","2"));
			Rows.Add(new WorkPointsRow("ID_215","22","5","75","2"));
			Rows.Add(new WorkPointsRow("ID_216","22","6","90","2"));
			Rows.Add(new WorkPointsRow("ID_217","22","7","105","2"));
			Rows.Add(new WorkPointsRow("ID_218","22","8","120","2"));
			Rows.Add(new WorkPointsRow("ID_219","22","9","135","2"));
			Rows.Add(new WorkPointsRow("ID_220","22","10","150","2"));
			Rows.Add(new WorkPointsRow("ID_221","23","1","20","3"));
			Rows.Add(new WorkPointsRow("ID_222","23","2","40","3"));
			Rows.Add(new WorkPointsRow("ID_223","23","3","60","3"));
			Rows.Add(new WorkPointsRow("ID_224","23","4","80","3"));
			Rows.Add(new WorkPointsRow("ID_225","23","5","100","3"));
			Rows.Add(new WorkPointsRow("ID_226","23","6","120","3"));
			Rows.Add(new WorkPointsRow("ID_227","23","7","140","3"));
			Rows.Add(new WorkPointsRow("ID_228","23","8","160","3"));
			Rows.Add(new WorkPointsRow("ID_229","23","9","180","3"));
			Rows.Add(new WorkPointsRow("ID_230","23","10","200","3"));
			// Block 24 is the last one, and with 24 mod 5 = 4 it uses step 25 and fifth argument
			// 4. The table therefore ends at 250 rather than 300; the cycle stops before its
			// step-30 block.
			Rows.Add(new WorkPointsRow("ID_231","24","1","25","4"));
			Rows.Add(new WorkPointsRow("ID_232","24","2","50","4"));
			Rows.Add(new WorkPointsRow("ID_233","24","3","75","4"));
			Rows.Add(new WorkPointsRow("ID_234","24","4","100","4"));
			Rows.Add(new WorkPointsRow("ID_235","24","5","125","4"));
			Rows.Add(new WorkPointsRow("ID_236","24","6","150","4"));
			Rows.Add(new WorkPointsRow("ID_237","24","7","175","4"));
			Rows.Add(new WorkPointsRow("ID_238","24","8","200","4"));
			Rows.Add(new WorkPointsRow("ID_239","24","9","225","4"));
			// The last of the 240 rows, reached by ID_240 (value 239). A row added after it would
			// have no rowIds member to reach it.
			Rows.Add(new WorkPointsRow("ID_240","24","10","250","4"));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedWorkPoints
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedWorkPoints() { }

			/// <summary>
			/// The nested class's type initializer constructs the single WorkPoints the first time
			/// Instance is read. The runtime runs a type initializer once, so the 240 rows are
			/// built only once, even if several threads ask at the same time.
			/// </summary>
			internal static readonly WorkPoints instance = new WorkPoints();
		}//NestedWorkPoints

		/// <summary>
		/// Returns the same readonly static object on every call, so all callers share its Rows and
		/// rowNames.
		/// </summary>
		public static WorkPoints Instance
		{
			get
			{
				return NestedWorkPoints.instance;
			}
		}//Property Instance

		/// <summary>
		/// Resolves a row from text through the rowIds enum and returns it as the generic row
		/// interface.
		/// </summary>
		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow	ret = null;
			try
			{
				// Enum.Parse is case-sensitive here and accepts numeric text, so "ID_5" and "4"
				// both index 4. An unknown name or null makes Enum.Parse throw, and a number past
				// 239 parses to an undeclared value whose Rows access throws
				// ArgumentOutOfRangeException. All of these derive from ArgumentException, so this
				// catch covers them.
				ret = Rows[ (int)Enum.Parse(typeof(rowIds), in_RowString) ];
			}
			catch( ArgumentException )
			{
				// After logging, ret is still null, so callers must check for null before using
				// the row.
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return ret;
		}//GetGenRow

		/// <summary>
		/// Typed lookup that needs no parsing, for callers that already hold a rowIds value.
		/// </summary>
		public IGoogle2uRow GetGenRow( rowIds in_RowID )
		{
			IGoogle2uRow	ret = null;
			try
			{
				// Casting the enum gives the index directly: ID_137 is 136, the seventh row of
				// block 14.
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetGenRow

		/// <summary>
		/// Uses the same index mapping as GetGenRow(rowIds) but returns the concrete WorkPointsRow
		/// type, so callers need not cast from IGoogle2uRow.
		/// </summary>
		public WorkPointsRow GetRow( rowIds in_RowID )
		{
			WorkPointsRow	ret = null;
			try
			{
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetRow

		/// <summary>
		/// String form of GetRow, with the same parsing rules and the same null result on failure
		/// as GetGenRow(string).
		/// </summary>
		public WorkPointsRow GetRow( string in_RowString )
		{
			WorkPointsRow	ret = null;
			try
			{
				// "ID_240" and "239" both resolve to index 239, the final row.
				ret = Rows[ (int)Enum.Parse(typeof(rowIds), in_RowString) ];
			}
			catch( ArgumentException )
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return ret;
		}//GetRow

	}//WorkPoints
}//Google2u
