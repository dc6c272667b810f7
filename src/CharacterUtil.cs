/*
 * Static helpers that turn enum values into Japanese or English display text, and that hold the
 * growth rules. These rules are the orb count the current character needs to evolve, the status
 * cap and midpoint per growth stage, clamping a status to that cap, and choosing the next
 * character from the current one and its status. Text lookups with no matching case log an error
 * and return an empty string. The growth rules read the demo flags, the clear count and the
 * character asset map through GameManager.Instance.
 */
namespace naichilab
{
	using UnityEngine;

	public static class CharacterUtil
	{
		/// <summary>
		/// フィールドを識別するIDから、フィールド名を取得する
		/// </summary>
		/// <param name="f"></param>
		/// <returns></returns>
		public static string GetFieldName(Fields f)
		{
			switch (f)
			{
				case Fields.Home:
					return LanguageDetecter.IsJapanese ? "おうち" : "Home";
				case Fields.Neon:
					return LanguageDetecter.IsJapanese ? "ネオンナイト": "The Neon Street at Night";
				case Fields.Park:
					return LanguageDetecter.IsJapanese ? "こうえん" : "The Park";
				case Fields.Shrine:
					return LanguageDetecter.IsJapanese ? "じんじゃ" : "The Shinto Shrine";
				case Fields.Sweets:
					return LanguageDetecter.IsJapanese ? "スイーツバイキング" : "Sweets Smorgasbord";
			}

			// Reached only for values without a case above.
			MyLogger.LogError("不明なフィールドです。");
			return string.Empty;
		}
		
		/// <summary>
		/// キャラクターの成長段階を取得する
		/// </summary>
		/// <param name="st"></param>
		/// <returns></returns>
		public static string GetGrowthStageName(CharacterGrowthStage st)
		{
			switch (st)
			{
				case CharacterGrowthStage.c10_Zidou:
					return LanguageDetecter.IsJapanese ? "じどう" : "child";
				case CharacterGrowthStage.c20_Younen:
					return LanguageDetecter.IsJapanese ? "ようねん" : "infant";
				case CharacterGrowthStage.c30_Shonen:
					return LanguageDetecter.IsJapanese ? "しょうねん" : "young boy";
				case CharacterGrowthStage.c40_Seinen:
					return LanguageDetecter.IsJapanese ? "せいねん" : "teenager";
			}

			MyLogger.LogError("不明なキャラクターIDです。");
			return string.Empty;
		}

		/// <summary>
		/// 現在のキャラクターIDから、次に進化するのに必要な玉の数を返す。
		/// </summary>
		/// <param name="currentCharacterId"></param>
		/// <returns></returns>
		public static int GetOrbNumberForEvolution(CharacterId currentCharacterId)
		{
			// Final-stage IDs and unknown IDs keep this value, and it is then only scaled by the
			// clear-count reduction below.
			const int AlLWaysNeverEvolution = 999999;
			int requireOrbNumber = AlLWaysNeverEvolution;	// 次に進化するために必要な玉の数

			// 玉を集める数によって進化する場合は、成長段階IDから求める
			switch (currentCharacterId)
			{
				case CharacterId.c11_Tamago:
					requireOrbNumber = 60;

					// デモモードだったら短く
					if (GameManager.Instance.IsDemoModeForExhibition)
					{
						requireOrbNumber = 30;
					}
					// The debug check runs after the exhibition check, so when both flags are set
					// the debug value wins, giving 30, 40 or 50 depending on the group.
					if (GameManager.Instance.IsDemoModeForDebug)
					{
						requireOrbNumber = 30;
					}
					break;

				case CharacterId.c21_Himawari:
				case CharacterId.c22_Tsukushi:
					requireOrbNumber = 500;

					// デモモードだったら短く
					if (GameManager.Instance.IsDemoModeForExhibition)
					{
						requireOrbNumber = 60;
					}
					if (GameManager.Instance.IsDemoModeForDebug)
					{
						requireOrbNumber = 40;
					}
					break;

				case CharacterId.c31_Masaru:
				case CharacterId.c32_Jimmy:
				case CharacterId.c33_Fujitsubo:
					requireOrbNumber = 2000;

					// デモモードだったら短く
					if (GameManager.Instance.IsDemoModeForExhibition)
					{
						// The exhibition demo keeps third-stage characters at the large value,
						// unless the debug demo is also on.
						requireOrbNumber = AlLWaysNeverEvolution;
					}
					if (GameManager.Instance.IsDemoModeForDebug)
					{
						requireOrbNumber = 50;
					}
					break;
				case CharacterId.c41_Taiyo:
				case CharacterId.c42_Bunbun:
				case CharacterId.c43_Hedoro:
				case CharacterId.c44_Satori:
				case CharacterId.c45_Futsuu:
					break;
				default:
					MyLogger.LogError("不明なキャラクターIDです。");
					break;
			}

			// クリアごとに玉の数を減らす
			int clearCount = GameManager.Instance.SaveData.ClearCount;
			// Each clear cuts 5 percent, capped at 50 percent from 10 clears on, e.g. 3 clears on
			// Tamago give 60 × 85 / 100 = 51, and 12 clears on Masaru give 2000 × 50 / 100 = 1000.
			int reduceAmount = clearCount * 5;

			if (reduceAmount > 50)
			{
				reduceAmount = 50;
			}

			// Integer division truncates, e.g. the large value with 1 clear gives 999999 × 95 /
			// 100 = 949999; the product stays below 100,000,000, so it fits in an int.
			int actual = (requireOrbNumber * (100 - reduceAmount)) / 100;

			return actual;

		}


		/// <summary>
		/// 成長段階IDから、ステータスの最大値を返す
		/// </summary>
		/// <param name="stage"></param>
		/// <returns></returns>
		public static int GetMaxStatus(CharacterGrowthStage stage)
		{
			// Stages other than the two listed, including c30 and c40, get 10.
			int max = 10;
			switch (stage)
			{
				case CharacterGrowthStage.c10_Zidou:
					max = 4;
					break;

				case CharacterGrowthStage.c20_Younen:
					max = 6;
					break;
			}
			return max;
		}

		/// <summary>
		/// 成長段階IDから、ステータスの次の進化先を決定する境界値を返す
		/// </summary>
		/// <param name="stage"></param>
		/// <returns></returns>
		public static int GetThresholdStatus(CharacterGrowthStage stage)
		{
			int max = GetMaxStatus(stage);
			// Half the cap, rounded down: 2, 3 and 5 for caps of 4, 6 and 10.
			return (int)(max / 2.0f);
		}

		/// <summary>
		/// 引数で指定した育成卵ステータスの範囲を補正して返す
		/// </summary>
		public static CharacterStatus CorrectStatusRange(CharacterGrowthStage stage, CharacterStatus st)
		{
			// Correct changes st itself, so the returned object is the argument, not a new one.
			int min = 1;
			int max = GetMaxStatus(stage);

			st.Correct( min, max);
			return st;
		}

		/// <summary>
		/// ステータスの名前を返す
		/// </summary>
		public static string GetStatusName(CharacterStatusType t)
		{
			switch (t)
			{
				case CharacterStatusType.Kappatsu:
					return LanguageDetecter.IsJapanese ? "かっぱつ" : "Vigor";
				case CharacterStatusType.Osyaberi:
					return LanguageDetecter.IsJapanese ? "おしゃべり" : "Sociability";
				case CharacterStatusType.Positive:
					return LanguageDetecter.IsJapanese ? "ポジティブ" : "Positivity";
				case CharacterStatusType.Sunao:
					return LanguageDetecter.IsJapanese ? "すなお" :"Obedience";
				case CharacterStatusType.Unique:
					return LanguageDetecter.IsJapanese ? "ユニーク" : "Individuality";
			}

			MyLogger.LogError("不明なステータスIDです。");

			return string.Empty;
		}

		/// <summary>
		/// 進化先キャラクター+ステータス値から、次のキャラクターを計算する。
		/// </summary>
		/// <param name="current"></param>
		/// <param name="st"></param>
		/// <returns></returns>
		public static CharacterScriptableObject GetEvolutionAfterCharacter(CharacterScriptableObject current, CharacterStatus st)
		{
			int threshold = GetThresholdStatus(current.Stage);
			// With threshold 3, an average of exactly 3.0 sets neither flag, which sends a
			// second-stage character to the middle branch.
			bool highAverage		= st.AverageIsAbove(threshold);		// ステータスの平均値が真ん中より大きいか
			bool lowAverage		= st.AverageLowerThan(threshold);	// ステータスの平均値が真ん中未満か

			CharacterScriptableObject next;

			// ステータスの内容によって変わる
			switch(current.Id)
			{
				// たまご
				case CharacterId.c11_Tamago:
					// ステータスが低い場合
					if (lowAverage)
					{
						// Tamago has only two outcomes, so an average exactly at the threshold
						// goes to Himawari.
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c22_Tsukushi);
					}
					// そうでない場合
					else
					{
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c21_Himawari);
					}

					break;

				// 幼年期
				case CharacterId.c21_Himawari:
				case CharacterId.c22_Tsukushi:
					// ステータスが高い場合
					if (highAverage)
					{
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c31_Masaru);
					}
					// ステータスが低い場合
					else if(lowAverage)
					{
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c32_Jimmy);
					}
					// 中間ステータスなら
					else
					{
						// Fujitsubo covers only an average exactly equal to the threshold, because
						// the two flags above cover everything else.
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c33_Fujitsubo);
					}

					break;

				// 青年期
				case CharacterId.c31_Masaru:
				case CharacterId.c32_Jimmy:
				case CharacterId.c33_Fujitsubo:
					// 特殊ステータス：すべてのステータスが6以上
					if (st.AllGraterEqualsTo(6))
					{
						// The four special conditions never hold together, since each pair
						// conflicts on at least one value; e.g. Kappatsu 7, Osyaberi 7, Sunao 3,
						// Positive 7, Unique 5 fails the first check and matches only Bunbun.
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c41_Taiyo);
					}
					// 特殊ステータス1：(かっぱつ≧7)＊(おしゃべり≧7)＊(すなお≦4)＊(ポジティブ≧7)
					else if (
						st.GetValue(CharacterStatusType.Kappatsu) >= 7
						&& st.GetValue(CharacterStatusType.Osyaberi) >= 7
						&& st.GetValue(CharacterStatusType.Sunao) <= 4
						&& st.GetValue(CharacterStatusType.Positive) >= 7
					)
					{
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c42_Bunbun);
					}
					// 特殊ステータス2：(かっぱつ≦4)＊(ユニーク≧6)＊(すなお≦4)＊(ポジティブ≦4)
					else if (
						st.GetValue(CharacterStatusType.Kappatsu) <= 4
						&& st.GetValue(CharacterStatusType.Unique) >= 6
						&& st.GetValue(CharacterStatusType.Sunao) <= 4
						&& st.GetValue(CharacterStatusType.Positive) <= 4
					)
					{
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c43_Hedoro);
					}
					// 特殊ステータス3：すべてのステータスが4以下
					else if (st.AllLowerEqualsTo(4))
					{
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c44_Satori);
					}
					// 特殊ステータスが何もない場合は普通
					else
					{
						next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c45_Futsuu);
					}
					break;

				// 前進化キャラクターIDから導出できない場合
				default:
				// default shares this branch, so an unknown ID also goes back to Tamago, and
				// unlike the other lookups it logs no error.
				case CharacterId.c41_Taiyo:
				case CharacterId.c42_Bunbun:
				case CharacterId.c43_Hedoro:
				case CharacterId.c44_Satori:
				case CharacterId.c45_Futsuu:
					// たまごに戻す
					next = GameManager.Instance.CharacterScriptableObjectManager.Get(CharacterId.c11_Tamago);
					break;
			}

			// Null if the asset map has no asset assigned for the chosen ID.
			return next;
		}
	}
}
