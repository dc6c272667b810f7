/*
 * Holds the ordered list of world dialogue lines and decides which one the player may see next.
 * Each entry has a sequence number, the number of played events it needs and its text, picked in
 * Japanese or English when the list is built on Awake. GetNextWorldSerihu checks the list against
 * the save data's last seen number and event play count. It holds back the final entry until the
 * character and event collections are both complete.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace naichilab
{
	public class WorldSerihuDictionary : MonoBehaviour
	{
		private List<WorldSerihu> serihuList { get; set; }

		private void Awake()
		{
			InitDictionary();
		}

		public void InitDictionary()
		{
			// i is pre-incremented for each entry, so numbers run from 1 upward in list order.
			int i = 0;

			serihuList = new List<WorldSerihu>
			{
				new WorldSerihu(++i, 7,new List<string>(){LanguageDetecter.IsJapanese?"かみさまは\nおとなになると\nわくせいをつくり\nかんりするんだ":"When a god grows up they become \nthe creator of a planet."}),
				new WorldSerihu(++i, 10,new List<string>(){LanguageDetecter.IsJapanese?"かみさまの\nせいかくによって\nわくせいの\nいろやかたちが\nかわるんだ":"The planet changes according to\nthe god's character."}),
				new WorldSerihu(++i, 17,new List<string>(){LanguageDetecter.IsJapanese?"かみさまは みな\nおなじきょういくを うけ\nにたような\nせいかくにそだつ":"Each god is raised with\t\t\t\t\t\nthe same education and\nraises similar planets."}),
				new WorldSerihu(++i, 25,new List<string>(){LanguageDetecter.IsJapanese?"できあがる\nわくせいも\nにたものばかりなんだ":"And as a result all the planets\nend up the same."}),
				new WorldSerihu(++i, 31,new List<string>(){LanguageDetecter.IsJapanese?"むすこの ちちおやは\nそのきょういくが\nいやだったみたい ":"The boy's father despises\nthis education."}),
				new WorldSerihu(++i, 38,new List<string>(){LanguageDetecter.IsJapanese?"ちちおやは \nむすこの きょういくを\nにんげんである\nははおやに\nまかせようとしたんだ":"The father relies on \na human mother for \nthe boy's education."}),
				new WorldSerihu(++i, 45,new List<string>(){LanguageDetecter.IsJapanese?"でも\nむすこの ははおやは\nからだがよわくて\nそだてることが\nできなかったみたい":"But, because her body is weak,\nshe cannot raise the child."}),
				new WorldSerihu(++i, 52,new List<string>(){LanguageDetecter.IsJapanese?"そこで\nにんげんである\nきみに\nむすこを たくしたんだ":"So, the father entrusts \nthe child to you."}),
				new WorldSerihu(++i, 59,new List<string>(){LanguageDetecter.IsJapanese?"きみは\nこのわくせいで\nうまれそだった\nにんげん":"You are a human born\nand raised by this planet."}),
				new WorldSerihu(++i, 65,new List<string>(){LanguageDetecter.IsJapanese?"きっと\nたいようにんげんに\nそだててくれると\nきたいされているみたい":"He expects to have the child\nraised as a sun-human."}),
				new WorldSerihu(++i, 73,new List<string>(){LanguageDetecter.IsJapanese?"むすこの ちちおやには\nりそうとしている\nわくせいが あるんだ":"The boy's father has the ideal\nplanet in his mind."}),
				new WorldSerihu(++i, 80,new List<string>(){LanguageDetecter.IsJapanese?"どんな いのちも\nいきいきと すごせる\nしぜん ゆたかな わくせい":"A planet covered in nature\nwhere anything can thrive."}),
				new WorldSerihu(++i, 87,new List<string>(){LanguageDetecter.IsJapanese?"たいようにんげんは\nそんなわくせいを\nつくることが できるんだ":"A sun-human can make \nsuch a planet."}),
				new WorldSerihu(++i, 95,new List<string>(){LanguageDetecter.IsJapanese?"むすこが\nたいようにんげんに なれば \nちちおやは よろこぶだろう":"The father would be very pleased\nif his son could become \na beautiful sun-human."}),
				new WorldSerihu(++i, 101,new List<string>(){LanguageDetecter.IsJapanese?"でも わたしは\nどんなせいかくに\nそだっても いいとおもう":"But, I think whatever you raise\nthe boy to be will be good. \nAs long as the boy is healthy."}),
				new WorldSerihu(++i, 105,new List<string>(){LanguageDetecter.IsJapanese?"だって それが\nこせいだから...\n\nきみは どうおもう？":"Because he will grow by his own\nunique character...\nWhat do you think?"}),
				new WorldSerihu(++i, 115,new List<string>(){LanguageDetecter.IsJapanese?"ずかん フルコンプだよ\nたくさん\nあそんでくれて\nありがとう":"You've completely completed \nthe game! \nThanks for playing! "}),
			};
		}

		public IEnumerable<string> GetNextWorldSerihu()
		{
			int doneNo = GameManager.Instance.SaveData.WorldSerihuLastNumber;

			int eventCount = GameManager.Instance.SaveData.EventPlayCount;

			// Takes the lowest-numbered entry after the last seen one whose event need is met.
			// Example: last seen 3 with 30 events played gives entry 4, which needs 25; with only
			// 20 played, no entry qualifies and the result is null.
			var ws = serihuList.Where(s => s.No > doneNo).Where(s => s.NumOfEvent <= eventCount).OrderBy(s => s.No).FirstOrDefault();

			MyLogger.Log("DoneWorldSerihuNo={0}, EventDone={1}, NextSerihu={2}", doneNo, eventCount, ws);


			if (ws != null)
			{


				// The highest-numbered entry is returned only when both collections are complete;
				// otherwise control falls through to null.
				if (ws.No == GetAllSerihu().Max(s => s.No))
				{
					if (IsCompleteZukanChara() && IsCompleteZukanEvent())
					{
						return ws.TextList;
					}
				}
				else
				{
					return ws.TextList;
				}


			}


			// Null means no line is available yet; the button manager then neither shows the
			// button nor starts dialogue.
			return null;
		}

		public IEnumerable<WorldSerihu> GetAllSerihu()
		{
			return serihuList;
		}

		public bool IsCompleteZukanChara()
		{
			int completedCount = 0;
			int allCount = 0;
			// True only when every CharacterId value is marked found in the save data.
			foreach (var type in System.Enum.GetValues(typeof(CharacterId)))
			{
				var charaId = (CharacterId)type;
				var found = GameManager.Instance.SaveData.CharacterFound(charaId);
				if (found)
				{
					completedCount++;
				}
				allCount++;

			}

			return completedCount == allCount;
		}
		public bool IsCompleteZukanEvent()
		{
			int completedCount = 0;
			int allCount = 0;
			foreach (var ev in GameManager.Instance.EventDictionary.AllEvents)
			{

				if (!ev.Enabled)
				{
					continue;
				}
				var doneEvent = GameManager.Instance.SaveData.DoneEvent(ev.EventID);
				// Each enabled event adds 3 to the total and its CompleteValue to the done count;
				// disabled events are skipped, and with no enabled events the result is true.
				allCount += 3;
				completedCount += doneEvent.CompleteValue;
			}

			return completedCount == allCount;
		}


		/// <summary>
		/// Read-only from outside after construction; TextList holds the text of one entry.
		/// </summary>
		public class WorldSerihu
		{

			public WorldSerihu(int no, int numOfEvent, List<string> textList)
			{
				No = no;
				NumOfEvent = numOfEvent;
				TextList = textList;
			}

			public int No { get; private set; }

			public int NumOfEvent { get; private set; }

			public IEnumerable<string> TextList { get; private set; }

			public override string ToString()
			{
				// Lines are joined with the platform newline so the whole entry appears in a
				// single log message.
				return $"[WprldSerihu: No={No}, NumOfEvent={NumOfEvent}, Text={string.Join(System.Environment.NewLine, TextList.ToArray())}]";
			}
		}
	}


}
