using UnityEngine;
using UnityEngine.SceneManagement;

public class s_SplashScreen : MonoBehaviour
{
	/// <summary>
	/// экземпляр синглтона
	/// </summary>
	public static s_SplashScreen instance = null;

	public GameObject logoObj;
	public GameObject cydatecObj;

	public SpriteRenderer logoSprRend;
	public s_Logo sLogo;
    public s_CYDATEC_Logo sCydatec;

    /// <summary>
    /// Сет логотипов
    /// </summary>
    Sprite[] logos = new Sprite[3];

	/// <summary>
	/// Стадия загрузки картинки логотипа
	/// </summary>
	private int stage = -1;

    private void Start()
    {
		instance = this;
        // The system cursor is hidden for the whole splash.
        Cursor.visible = false;

		LoadLogos();
		// Only logo_0 decides whether custom logos play. If it is missing, logo_1 and logo_2 are
		// skipped as well.
		if (logos[0] != null)
		{
			//запускаем процедуру загрузки первого логотипа, если такой есть
			stage = 0;
			logoSprRend.sprite = logos[stage];
			logoObj.SetActive(true);
			sLogo.StartAnim();
		}
		else
		{
			PlayWelreRel();
		}
	}

	/// <summary>
	/// Следующий логотип
	/// </summary>
	public void Next()
    {
        // The sequence stops at the first missing logo after the current one and then runs
        // PlayWelreRel.
        stage++;
		if (stage < logos.Length)
		{
			if (logos[stage] != null)
			{
				logoSprRend.sprite = logos[stage];
				sLogo.StartAnim();
			}
			else
			{
				PlayWelreRel();
			}
		}
		//Если логотипы есть и мы показали их все
		else
		{
			PlayWelreRel();
		}
    }

	/// <summary>
	/// Проигрывание фирменного логотипа
	/// </summary>
	private void PlayWelreRel()
	{
		logoObj.SetActive(false);
		cydatecObj.SetActive(true);
		sCydatec.StartAnim();
	}

	/// <summary>
	/// загрузка логотипов
	/// </summary>
	private void LoadLogos()
	{
		//Проверяем наличие логотипов
		for (int i = logos.Length, j = 0; j < i; j++)
		{
			LoadLogo(j);
		}
	}

	/// <summary>
	/// загрузка одного логотипа
	/// </summary>
	/// <param name="iIndex">Индекс логотипа для загрузки</param>
	private void LoadLogo(int iIndex)
	{
		// These are files logo_0.png to logo_2.png in a Logos folder beside the data folder.
		string dirPath = Application.dataPath + "/..//Logos/";
		string logoPath = dirPath + "logo_" + iIndex + ".png";
		if (System.IO.File.Exists(logoPath))
		{
			var bytes = System.IO.File.ReadAllBytes(logoPath);
			// LoadImage replaces the 2048×1024 size with the image's own, so the sprite rect uses
			// the loaded width and height.
			Texture2D logoTex = new Texture2D(2048, 1024, TextureFormat.ARGB32, false);
			logoTex.LoadImage(bytes);
			logoTex.name = System.IO.Path.GetFileNameWithoutExtension(logoPath);
			int w = logoTex.width;
			int h = logoTex.height;
			logos[iIndex] = Sprite.Create(logoTex, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 100f);
		}

	}
}
