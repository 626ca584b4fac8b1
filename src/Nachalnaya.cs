/*
 * Main menu: on start it reads the saved progress keys from PlayerPrefs and writes them into the
 * UI texts. Pressing Space or the start button loads the saved level scene. Missing keys show as 0
 * here, while Klass_Obshih_Peremennih creates level and level_max as 1 on its first Awake, so a
 * fresh install shows level 0 until a level scene has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Nachalnaya : MonoBehaviour
{
    public Text text_Vremya_Zagruzki;   // Текст о загрузке сцены

    public Text text_Vremya_v_Igre;
    public Text text_Level;
    public Text text_Level_Max;
    public Text text_Score;
    public Text text_Score_Max;
    public Text text_Kolich_Popitok;

    float schetchik_vremeni = 0;   // счётчик времени

    bool najata_D = false;   // Индикатор нажата ли клавиша



    // Входные параметры
    int level = 0;
    int level_max = 0;
    int kolich_ochkov = 0;
    int kolich_ochkov_max = 0;  
    /// <summary>
    /// Seconds accumulated from Time.deltaTime in the level scenes; it is shown unformatted, so the
    /// fraction appears as saved.
    /// </summary>
    float vremya_v_igre = 0;   // общее время в игре Float
    int kolich_popitok = 0;


    void Start()
    {
        Otobrazit_informaciyu();
    }

    
    void Update()
    { 
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Nachat_Igru ();
        }
    }


    /// <summary>
    /// Each key falls back to 0 when absent, and nothing is written back, so opening the menu never
    /// creates keys.
    /// </summary>
    void Otobrazit_informaciyu ()  //получение выходных данных
    {
        if (PlayerPrefs.HasKey("level"))
        {
            level = PlayerPrefs.GetInt("level");
        } else
        {
            level = 0;
        }

        if (PlayerPrefs.HasKey("level_max"))
        {
            level_max = PlayerPrefs.GetInt("level_max");
        } else
        {
            level_max = 0;
        }

        if (PlayerPrefs.HasKey("kolich_ochkov"))
        {
            kolich_ochkov = PlayerPrefs.GetInt("kolich_ochkov");
        } else
        {
            kolich_ochkov = 0;
        }

        if (PlayerPrefs.HasKey("kolich_ochkov_max"))
        {
            kolich_ochkov_max = PlayerPrefs.GetInt("kolich_ochkov_max");
        } else
        {
            kolich_ochkov_max = 0;
        }

        if (PlayerPrefs.HasKey("vremya_v_igre"))
        {
            vremya_v_igre = PlayerPrefs.GetFloat("vremya_v_igre");
        } else
        {
            vremya_v_igre = 0;
        }

        if (PlayerPrefs.HasKey("kolich_popitok"))
        {
            kolich_popitok = PlayerPrefs.GetInt("kolich_popitok");
        } else
        {
            kolich_popitok = 0;
        }


        // Отображение данных
        text_Kolich_Popitok.text = kolich_popitok.ToString();

        text_Level.text = level.ToString();
        text_Level_Max.text = level_max.ToString();
        text_Score.text = kolich_ochkov.ToString();
        text_Score_Max.text = kolich_ochkov_max.ToString();
        text_Vremya_v_Igre.text = vremya_v_igre.ToString();
    }

    /// <summary>
    /// The saved level doubles as a scene build index, since level scenes reload with
    /// LoadScene(level); without that key scene 1 opens. The loading text is switched on before the
    /// load call.
    /// </summary>
    public void Nachat_Igru ()
    {
        text_Vremya_Zagruzki.gameObject.SetActive(true);   // Активируем
        if (PlayerPrefs.HasKey ("level"))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(PlayerPrefs.GetInt ("level"));   // Открываем следующую сцену
        } else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);   // Открываем следующую сцену
        }
    }

    public void Close_Games()
    {
        Application.Quit();
    }


}
