using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The English and Russian texts of the UI, keyed by object name. Labels built with a key are kept
/// and re-texted when the language changes; in English, and for a key with no entry, a label keeps
/// the text it was built with.
/// </summary>
public class Translation : MonoBehaviour {
	private static Translation instance;

	private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]> {
		{ "PlayButton", new[] { "Start", "Играть" } },
		{ "OptionsButton", new[] { "Options", "Настройки" } },
		{ "PurchaseButton", new[] { "Purchase", "Покупки" } },
		{ "ExitButton", new[] { "Exit", "Выход" } },
		{ "NewGameButton", new[] { "New Game", "Новая игра" } },
		{ "ContinueButton", new[] { "Continue", "Продолжить" } },
		{ "LanguageButton", new[] { "ENG", "RUS" } },
		{ "WebSiteButton", new[] { "Web Site", "Сайт" } },
		{ "BackButton", new[] { "Back", "Назад" } },
		{ "FullVersionButton", new[] { "Full Version", "Полная версия" } },
		{ "BombTimeButton", new[] { "Bombs + Time Pack", "Бомбы + время" } },
		{ "ImmortalButton", new[] { "Immortal Pack", "Бессмертие" } },
		{ "ResumeButton", new[] { "Resume", "Продолжить" } },
		{ "RestartButton", new[] { "Restart", "Заново" } },
		{ "NextLevelButton", new[] { "Next Level", "След. уровень" } },
		{ "UnlockButton", new[] { "Unlock all levels", "Открыть все уровни" } },
		{ "OptionsLabel", new[] { "Options", "Настройки" } },
		{ "LanguageLabel", new[] { "Language:", "Язык:" } },
		{ "SoundLabel", new[] { "Sound", "Звук" } },
		{ "QualityLabel", new[] { "Quality", "Качество" } },
		{ "PurchaseLabel", new[] { "Purchase", "Покупки" } },
		{ "LoadingLabel", new[] { "Loading", "Загрузка" } },
		{ "PauseLabel", new[] { "Pause", "Пауза" } },
		{ "YouWinLabel", new[] { "You Win", "Вы выиграли!" } },
		{ "DemoCompleteLabel", new[] { "Demo Version Complete", "Демоверсия пройдена" } },
		{ "CompleteGameLabel", new[] { "Game Completed", "Игра пройдена" } },
		{ "YouLoseLabel", new[] { "You Lose", "Вы проиграли" } },
		{ "LevelLabel", new[] { "Level", "Уровень" } },
	};

	/// <summary>
	/// Each kept label with its key and the text it was built with.
	/// </summary>
	private Dictionary<UILabel, string[]> labels = new Dictionary<UILabel, string[]>();

	private void Awake() {
		instance = this;
	}

	public static Translation getInstance() {
		return instance;
	}

	/// <summary>
	/// "Russian" when the "Language" preference says so, else "English".
	/// </summary>
	public string getCurrentLanguage() {
		return PlayerPrefs.GetString("Language") == "Russian" ? "Russian" : "English";
	}

	/// <summary>
	/// The key's text in the current language; the key itself when it has no entry.
	/// </summary>
	public string Get(string key) {
		if (!texts.ContainsKey(key))
			return key;
		return texts[key][getCurrentLanguage() == "Russian" ? 1 : 0];
	}

	public void Add(UILabel label, string key, string text) {
		labels[label] = new[] { key, text };
		Translate(label);
	}

	/// <summary>
	/// Re-texts every kept label in the current language.
	/// </summary>
	public void Retranslate() {
		foreach (UILabel label in labels.Keys)
			Translate(label);
	}

	private void Translate(UILabel label) {
		string[] entry = labels[label];
		label.text = getCurrentLanguage() == "Russian" && texts.ContainsKey(entry[0]) ? texts[entry[0]][1] : entry[1];
	}
}
