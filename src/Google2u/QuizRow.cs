using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Google2u
{
	[Serializable]
	public class QuizRow : IGoogle2uRow
	{
		public int _QuizID;
		public int _Level;
		public string _Question;
		public string _Answer1;
		public string _Answer2;
		public string _Answer3;
		public string _Answer4;
		public string _Hint;
		public int _Result;
		public string _Description;
		
		public				QuizRow				(string __ID, string __QuizID, string __Level, string __Question,string __Answer1, string __Answer2, string __Answer3, string __Answer4, string __Hint,string __Result, string __Description)
		{
			int outInt;
			
			if (Int32.TryParse(__QuizID, NumberStyles.Any, CultureInfo.InvariantCulture, out outInt))
			{
				_QuizID = outInt;
			}
			else
			{
				Debug.LogError("Failed To Convert _QuizID string: " + __QuizID + " to int");
			}
			if (Int32.TryParse(__Level, NumberStyles.Any, CultureInfo.InvariantCulture, out outInt))
			{
				_Level = outInt;
			}
			else
			{
				Debug.LogError("Failed To Convert _Level string: " + __Level + " to int");
			}
			
			_Question = __Question.Trim();
			_Answer1 = __Answer1.Trim();
			_Answer2 = __Answer2.Trim();
			_Answer3 = __Answer3.Trim();
			_Answer4 = __Answer4.Trim();
			_Hint = __Hint.Trim();
			
			if (Int32.TryParse(__Result, NumberStyles.Any, CultureInfo.InvariantCulture, out outInt))
			{
				_Result = outInt;
			}
			else
			{
				Debug.LogError("Failed To Convert _Result string: " + __Result + " to int");
			}
			_Description = __Description.Trim();
		}

		public int Length
		{
			// 10
			get{ return 10; }
		}

		public string this[int i]
		{
			get
			{
				return GetStringDataByIndex(i);
			}
		}

		public				string				GetStringDataByIndex (int index)
		{
			var retString = string.Empty;
			switch (index)
			{
				
				case 0:
				retString = _QuizID.ToString();
				break;
					
				case 1:
				retString = _Level.ToString();
				break;
					
				case 2:
				retString = _Question.ToString();
				break;
					
				case 3:
				retString = _Answer1.ToString();
				break;
					
				case 4:
				retString = _Answer2.ToString();
				break;
					
				case 5:
				retString = _Answer3.ToString();
				break;
					
				case 6:
				retString = _Answer4.ToString();
				break;
					
				case 7:
				retString = _Hint.ToString();
				break;
					
				case 8:
				retString = _Result.ToString();
				break;
					
				case 9:
				retString = _Description.ToString();
				break;
			}
			return retString;
		}

		private static				Dictionary<string,int>		_sLabelIndexer;

		public				string				GetStringData (string colID)
		{
			var retString = string.Empty;
			switch (colID)
			{
				
				case "QuizID":
				retString = _QuizID.ToString();
				break;
					
				case "Level":
				retString = _Level.ToString();
				break;
					
				case "Question":
				retString = _Question.ToString();
				break;
					
				case "Answer1":
				retString = _Answer1.ToString();
				break;
					
				case "Answer2":
				retString = _Answer2.ToString();
				break;
					
				case "Answer3":
				retString = _Answer3.ToString();
				break;
					
				case "Answer4":
				retString = _Answer4.ToString();
				break;
					
				case "Hint":
				retString = _Hint.ToString();
				break;
					
				case "Result":
				retString = _Result.ToString();
				break;
					
				case "Description":
				retString = _Description.ToString();
				break;
			}
			return retString;
		}

		public				override string		ToString()
		{
			var retString = string.Empty;
			
			retString += "{QuizID : " + _QuizID.ToString() + "} ";
			retString += "{Level : " + _Level.ToString() + "} ";
			retString += "{Question : " + _Question.ToString() + "} ";
			retString += "{Answer1 : " + _Answer1.ToString() + "} ";
			retString += "{Answer2 : " + _Answer2.ToString() + "} ";
			retString += "{Answer3 : " + _Answer3.ToString() + "} ";
			retString += "{Answer4 : " + _Answer4.ToString() + "} ";
			retString += "{Hint : " + _Hint.ToString() + "} ";
			retString += "{Result : " + _Result.ToString() + "} ";
			retString += "{Description : " + _Description.ToString() + "} ";
			
			return retString;
		}
	}
}
