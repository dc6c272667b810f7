/*
 * Stores one integer per CharacterStatusType in a dictionary keyed by the enum's int value,
 * creating a missing entry as 0 on its first read or write. The + and - operators build a new
 * status over every enum value. Correct clamps values in place, and the average and all-values
 * checks feed the evolution rules. GetParamText renders the nonzero values as signed text.
 */
namespace naichilab
{
	using UnityEngine;
	using System.Collections.Generic;

	public class CharacterStatus : ICharacterStatus
	{
		/// <summary>
		/// Keys are added lazily, so a status nobody has set behaves as all zeros.
		/// </summary>
		private Dictionary<int, int> values = new Dictionary<int, int>();

		private void AddRecordIfNotExist(CharacterStatusType t)
		{
			if (!values.ContainsKey((int)t))
			{
				values.Add((int)t, 0);
			}
		}

		public void SetValue(CharacterStatusType t, int value)
		{
			AddRecordIfNotExist(t);

			values[(int)t] = value;
		}

		/// <summary>
		/// A read also inserts a missing key, so GetValue can change the dictionary.
		/// </summary>
		public int GetValue(CharacterStatusType t)
		{
			AddRecordIfNotExist(t);

			return values[(int)t];
		}

		public void AddValue(CharacterStatusType t, int addValue)
		{
			int currentValue = GetValue(t);
			int nextValue = currentValue + addValue;
			SetValue(t, nextValue);
		}

		public static CharacterStatus operator +(CharacterStatus a, CharacterStatus b)
		{
			CharacterStatus result = new CharacterStatus();

			// Looping over the enum instead of the dictionary also covers keys that neither side
			// has set yet, treating them as 0.
			foreach (int t in System.Enum.GetValues(typeof(CharacterStatusType)))
			{
				CharacterStatusType key = (CharacterStatusType)t;
				result.SetValue(key, a.GetValue(key) + b.GetValue(key));
			}

			return result;
		}

		public static CharacterStatus operator -(CharacterStatus a, CharacterStatus b)
		{
			CharacterStatus result = new CharacterStatus();

			foreach (int t in System.Enum.GetValues(typeof(CharacterStatusType)))
			{
				CharacterStatusType key = (CharacterStatusType)t;

				// E.g. a = 5 and b = 3 for a key gives 2, and a key set only in b gives its
				// negation.
				result.SetValue(key, a.GetValue(key) - b.GetValue(key));
			}

			return result;
		}

		/// <summary>
		/// Clamps each value in place, e.g. with minimum 1 and maximum 4, a 0 becomes 1 and a 7
		/// becomes 4; both checks use the value read before any change.
		/// </summary>
		public void Correct(int minimum, int maximum)
		{
			foreach (int t in System.Enum.GetValues(typeof(CharacterStatusType)))
			{
				CharacterStatusType key = (CharacterStatusType)t;
				int currentValue = GetValue(key);

				if ( currentValue < minimum)
				{
					SetValue(key, minimum);
				}

				if (currentValue > maximum)
				{
					SetValue(key, maximum);
				}
			}
		}

		public bool AverageIsAbove(int threshold)
		{
			// The comparison is strict, so an average equal to threshold makes both AverageIsAbove
			// and AverageLowerThan false.
			return Average > threshold;
		}

		public bool AverageLowerThan(int threshold)
		{
			return Average < threshold;
		}

		private float Average
		{
			get
			{
				int val = 0;

				foreach (int t in System.Enum.GetValues(typeof(CharacterStatusType)))
				{
					CharacterStatusType key = (CharacterStatusType)t;
					int currentValue = GetValue(key);
					val += currentValue;
				}

				// Divides by the number of enum members, e.g. values 2, 2, 3, 4, 4 give 15 / 5 =
				// 3.0.
				return (float)val / (float)System.Enum.GetValues(typeof(CharacterStatusType)).Length;
			}
		}

		public bool AllGraterEqualsTo(int threshold)
		{
			foreach (int t in System.Enum.GetValues(typeof(CharacterStatusType)))
			{
				CharacterStatusType key = (CharacterStatusType)t;
				int currentValue = GetValue(key);

				if (currentValue < threshold)
				{
					return false;
				}
			}

			return true;
		}
		public bool AllLowerEqualsTo(int threshold)
		{
			foreach (int t in System.Enum.GetValues(typeof(CharacterStatusType)))
			{
				CharacterStatusType key = (CharacterStatusType)t;
				int currentValue = GetValue(key);

				if (currentValue > threshold)
				{
					return false;
				}
			}

			return true;
		}

		public static CharacterStatus InitialStatus
		{
			get
			{
				// The five listed types start at 2, and any type not listed here reads as 0.
				CharacterStatus status = new CharacterStatus();

				status.SetValue(CharacterStatusType.Kappatsu, 2);
				status.SetValue(CharacterStatusType.Osyaberi, 2);
				status.SetValue(CharacterStatusType.Positive, 2);
				status.SetValue(CharacterStatusType.Sunao, 2);
				status.SetValue(CharacterStatusType.Unique, 2);

				return status;
			}
		}

		/// <summary>
		/// ステータスを説明するテキストを返す
		/// </summary>
		public string GetParamText()
		{
			string text = string.Empty;

			foreach (int t in System.Enum.GetValues(typeof(CharacterStatusType)))
			{
				CharacterStatusType key = (CharacterStatusType)t;
				string statusName = CharacterUtil.GetStatusName(key);
				int value = GetValue(key);

				if (value != 0)
				{
					if ( !string.IsNullOrEmpty(text))
					{
						text += "　";
					}

					text += statusName + ((value > 0) ? "+" : string.Empty) + value.ToString();
				}
			}

			return text;
		}
	}
}
