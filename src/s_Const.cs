using UnityEngine;

/// <summary>
/// This class holds only static tuning values. s_Player reads comobScoreMultiplier and upgrades,
/// and s_SaveData reads appDataDir.
/// </summary>
public class s_Const : MonoBehaviour
{
	public static TGamePlay GamePlay = TGamePlay.Three_of_five_instance;

	/// <summary>
	/// This is appended directly to the ApplicationData folder path, hence the leading slash.
	/// Profiles are written to its /Saves subfolder.
	/// </summary>
	public static string appDataDir = "/DalvetraEntertainment/Kestrel Works/Rune Lord";

	public static float levelFinishDelay = 3.0f;

	public static int comboShowTextStage = 5;

	public static int hintShowAwait = 3;

	public static float scoreSpeed = 5f ;

	public static float specialRunesSpeed = 2.5f;

	public static float comboInterval = 1f;

	public static float task1_0_platform_speed = 1.25f;

	/// <summary>
	/// множитель очков в зависимости от количества комбо
	/// </summary>
	public static float comobScoreMultiplier = 0.25f;

	public static int attackIceGolemCost = 5;

	/// <summary>
	/// магазин улучшений
	/// </summary>
	public static int[,] upgrades =
	{
		// [Change rune colors] ------------------------------------
		{0, 5, 6, 7, 8},
		// [Extend combo window fire] ------------------------------
		{0, 3, 4, 5, 6},
		// [More starting runes] -----------------------------------
		{5, 5, 6, 7, 8},
		// [Exponential score] -------------------------------------
		{0, 7, 15, 25, 40},
		// [Extend combo window air] -------------------------------
		{0, 3, 4, 5, 6},
		// [Extend combo window earth] -----------------------------
		{0, 7, 8, 9, 10},
		// [Extend combo window water] -----------------------------
		{0, 5, 6, 7, 8},
		// [Special Runes Score Multiplayer] -----------------------
		{0, 1, 2, 3, 4},
		// [06.12.2018 Jet Spider (not cost)] ----------------------
		{7, 7, 8, 9, 10},
		// [Special runes produce combo effect ] -------------------
		{4, 4, 5, 6, 7},
		// [Destroy snow power on level start] ---------------------
		{0, 5, 7, 9, 11},
		// [Timer special rune bonus] ------------------------------
		{3, 3, 4, 5, 6},
		// [12.12.2018 Unseal final magic seal] --------------------
		{0, 1, 2, 0, 0},
		{0, 1, 2, 0, 0}
		// ---------------------------------------------------------
	 };

	/// <summary>
	/// Зависимость прозрачности иконок и текста панели покупки улучшения от факта наличия средств
	/// </summary>
	public static float buttonsFadeOutSpeed = 2.0f;

	/// <summary>
	/// Задержка перед появлением панели с кнопками возрата из сцены
	/// </summary>
	public static float guiStartDelay = 1f;

	/// <summary>
	/// Скорость всплытия панели в магазине
	/// </summary>
	public static float shopUpgradeImpulseSpeed = 3.5f;

	/// <summary>
	/// Задержка перед появлением панели с уровнем на выборе карт для результата
	/// </summary>
	public static float mapLevPanelShowDelay = 0.7f;

	/// <summary>
	/// Скорость появления результата игры
	/// </summary>
	public static float resultsImpulseSpeed = 6.5f;

	/// <summary>
	/// Дополительные очки за смешивания шара завершенного бонуса
	/// </summary>
	public static float bonusMixValue = 0.3f;

	/// <summary>
	/// Скорость заполнения шара завершенного бонуса
	/// </summary>
	public static float bonusOrbFillSpeed = 0.7f;

	/// <summary>
	/// Скорость отдаления от камеры шара завершенного бонуса
	/// </summary>
	public static float bonusOrbDownSpeed = 2f;

	/// <summary>
	/// Скорость смешивания шара завершенного бонуса
	/// </summary>
	public static float bonusOrbMixSpeed = 1.25f;

	/// <summary>
	/// Скорость затухания иконки шара завершенного бонуса
	/// </summary>
	public static float bonusOrbIconFadeSpeed = 2f;

	/// <summary>
	/// Скорость заполнения кольца бонуса рун
	/// </summary>
	public static float bonusOrbRingFillSpeed = 0.75f;

	/// <summary>
	/// Скорость появления очков задания 1.0
	/// </summary>
	public static float scoreImpulseSpeed = 1.2f;

	/// <summary>
	/// Скорость убийства специальных рун
	/// </summary>
	public static float specialRunesKillerSpeed = 7.5f;

	/// <summary>
	/// Задержка перед появлением очков задания 1.0
	/// </summary>
	public static float scoreImpulseDelay = 0.2f;

	/// <summary>
	/// Скорость появления очков задания 1.1
	/// </summary>
	public static float bonusImpulseSpeed = 1.5f;

	/// <summary>
	/// Задержка перед появлением очков задания 1.1
	/// </summary>
	public static float bonusImpulseDelay = 0.2f;

	/// <summary>
	/// Скорость падения капель краски задания 1.1
	/// </summary>
	public static float paintDropSpeed = 1.5f;

	/// <summary>
	/// Задержка перед появлением капель краски задания 1.1
	/// </summary>
	public static float paintDropDelay = 0.02f;

	/// <summary>
	/// Скорость сдвига тени задния 1.0
	/// </summary>
	public static float levObjectsShadowOffsetSpeed = 0.25f;

	/// <summary>
	/// Максимальный сдвиг тени задания 1.0
	/// </summary>
	public static float levObjectsShadowMaxDistance = 0.2f;

	/// <summary>
	/// Интенсивность тени задания 1.0
	/// </summary>
	public static float levObjectsShadowIntensity = 0.4f;

	/// <summary>
	/// Скорость появления пояления дополительного времени
	/// </summary>
	public static float timeRuneImpulseSpeed = 1.7f;

	/// <summary>
	/// Cкорость создания мягкой воды в холодном круге
	/// </summary>
	public static float freezeImpulseSpeed = 9.5f;

	/// <summary>
	/// Задержка перед созданием мягкой воды в холодном круге
	/// </summary>
	public static float freezeImpulseDelay = 0.05f;

	/// <summary>
	/// Cкорость атаки ледового голема
	/// </summary>
	public static float attackGolemImpulseSpeed = 11.5f;

	/// <summary>
	/// коэффициент умножения очков рун
	/// </summary>
	public static float runesScoreMultiplyer = 125f;

	/// <summary>
	/// встроенное обучение правилам - тональное совпадение рун
	/// </summary>
	public static int tonal_match_start = 1;

	/// <summary>
	/// Скорость появления звука
	/// </summary>
	public static float audioFadeInSpeed = 0.25f;

	/// <summary>
	/// Скорость затухания звука
	/// </summary>
	public static float audioFadeOutSpeed = 0.25f;
}
