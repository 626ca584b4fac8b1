using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Klass_Obshih_Peremennih : MonoBehaviour
{

    public GameObject panel_Level_Up;
    public GameObject panel_Nevozmojno_Podkluchit_Reklamu;

    public Upravlenie_Samoletom ssilka_na_Upravlenie_Samoletom;
    public Slider slider_fuel;
    public Text text_kolich_ochkov;
    public Text text_level;
    public Text text_kolich_samoletov;
    public AudioSource audioSource_zakanchivaetsa;
    public AudioSource audioSource_Samolet;
    public AudioSource audioSource;

    public AudioClip zvuk_dobavit_samolet;

    public float fuel = 100;   //   количество топлива

    public int kolich_ochkov = 0;  //Количесвто очков
    int kolich_ochkov_max = 0;  //Количесвто очков   максимальное за всё время
    int kolich_dobavlennih_samoletov = 0;

    float delta_umensheniya_fuel = 0.03f;  // за нужную константу берём постоянную отнимания топлива
    int kolich_ochkov_dlya_samoleta = 10000;   //  за самолёт честному игроку

    int kolich_samoletov = 4;

    public bool deystviya_pri_proigrishe_nachalis = false;   // показывает нужно ли срабатывать В дальнейшем данному действию
    public int[] massiv_dlya_razresheniya_dvijeniya_tehniki;   // верхние границы случайного числа для начала дижения транспорта по уровням

    public bool deystviya_pri_Zavershenii_Urovnya = false;

    float volume_zvuk_Samoleta = 1;
    float volume_zvuk_zakanch_fuel = 1;
    public bool pause = false;

    int level = 1;
    int level_max = 1;

    float vremya_v_igre = 0;
    int kolich_popitok = 0;

    private void Awake()
    {
        // Missing keys are seeded with first-run defaults so the menu and level reload find them.
        if (PlayerPrefs.HasKey("level"))
        {
            level = PlayerPrefs.GetInt("level");
        } else
        {
            PlayerPrefs.SetInt("level", 1);
            level = 1;
        }

        if (PlayerPrefs.HasKey("level_max"))
        {
            level_max = PlayerPrefs.GetInt("level_max");
        } else
        {
            PlayerPrefs.SetInt("level_max", 1);
            level_max = 1;
        }

        if (PlayerPrefs.HasKey("kolich_ochkov"))
        {
            kolich_ochkov = PlayerPrefs.GetInt("kolich_ochkov");
        } else
        {
            PlayerPrefs.SetInt("kolich_ochkov", 0);
            kolich_ochkov = 0;
        }

        if (PlayerPrefs.HasKey("kolich_ochkov_max"))
        {
            kolich_ochkov_max = PlayerPrefs.GetInt("kolich_ochkov_max");
        } else
        {
            PlayerPrefs.SetInt("kolich_ochkov_max", 0);
            kolich_ochkov_max = 0;
        }

        // Play time and attempts get no default written here; they are stored only on save.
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

        if (PlayerPrefs.HasKey("kolich_samoletov"))
        {
            kolich_samoletov = PlayerPrefs.GetInt("kolich_samoletov");
        } else
        {
            PlayerPrefs.SetInt("kolich_samoletov", 4);
            kolich_samoletov = 4;
        }

        if (PlayerPrefs.HasKey("kolich_dobavlennih_samoletov"))
        {
            kolich_dobavlennih_samoletov = PlayerPrefs.GetInt("kolich_dobavlennih_samoletov");
        } else
        {
            PlayerPrefs.SetInt("kolich_dobavlennih_samoletov", 0);
            kolich_dobavlennih_samoletov = 0;
        }


    }
    void Start()
    {
        Time.timeScale = 1;
        text_level.text = SceneManager.GetActiveScene().buildIndex.ToString();
        text_kolich_samoletov.text = kolich_samoletov.ToString();

        // Indexed by scene build index, so it needs one entry per scene; index 0 is the menu.
        // Smaller values make the random roll hit 10 sooner, so vehicles start moving earlier on
        // later levels.
        massiv_dlya_razresheniya_dvijeniya_tehniki = new int [ 54] { 0, 700, 500, 400, 400, 300, 300, 300, 200, 200, 200, 150,
                                                                                                                                  100, 80, 80, 70, 60, 60, 50,50,40,30,30,30,20,20,20,10,10,10,10,
                                                                                                                                                  150,150,150,150,150,150,150,150,150,150,150,150,150,150,
                                                                                                                                                       1000,1000,1000,1000,1000,1000,1000,1000,1000};
    }

     void Update()
    {

        // After a loss or a finished level, the score text, pause key and play-time counter all
        // stop updating.
        if (deystviya_pri_proigrishe_nachalis | deystviya_pri_Zavershenii_Urovnya)
        {
            return;
        }


        text_kolich_ochkov.text = kolich_ochkov.ToString();    // Отображение значения очков
        text_kolich_samoletov.text = kolich_samoletov.ToString();

        Zvuk_Zakanchivaetsa();



        if (Input.GetKeyDown(KeyCode.P) )  //Нажатие на паузу
        {
           
            if (pause)
            {
               OnClick_Pusk();       
            }
            else
            {
                OnClick_Pause();
            }
        }

        vremya_v_igre += Time.deltaTime;   //счетчик времени в игре


    }

    void FixedUpdate()
    {
        if (deystviya_pri_proigrishe_nachalis | deystviya_pri_Zavershenii_Urovnya)
        {
            audioSource_zakanchivaetsa.volume = 0;
            return;
        }

        // Runs in FixedUpdate so the drain rate follows the physics step, not the frame rate.
        Fuel ();          // Реализация сжигания топлива в полёте
    }



    void OnApplicationQuit()
    {
        Sohranenie_Parametrov();   // Сохранение основных параметров игры для дальнейшего использования при загрузки игры
    }

    public void onClick_Exit_Game ()
    {
        if (!deystviya_pri_proigrishe_nachalis)    //  если не в процессе обработки выполнения действий после проигрыша
        {
            kolich_popitok ++;
        }

        Application.Quit();
    }

    void Sohranenie_Parametrov ()
    {
        if ( kolich_ochkov > kolich_ochkov_max)
        {
            kolich_ochkov_max = kolich_ochkov;
        }

        if (level > level_max)
        {
            level_max = level;
        }

        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("level_max", level_max);
        PlayerPrefs.SetInt("kolich_ochkov", kolich_ochkov);
        PlayerPrefs.SetInt("kolich_ochkov_max", kolich_ochkov_max);
        PlayerPrefs.SetInt("kolich_popitok", kolich_popitok);
        PlayerPrefs.SetFloat("vremya_v_igre", vremya_v_igre);
        PlayerPrefs.SetInt("kolich_samoletov", kolich_samoletov);
        PlayerPrefs.SetInt("kolich_dobavlennih_samoletov", kolich_dobavlennih_samoletov);
    }

    /// <summary>
    /// Resets only the current run; best score, best level, attempts and play time are kept.
    /// </summary>
    void Sbros_vseh_Parametrov ()
    {
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("kolich_ochkov", 0);
        PlayerPrefs.SetInt("kolich_samoletov", 4);
        PlayerPrefs.SetInt("kolich_dobavlennih_samoletov", 0);
    }

    void Fuel()
    {
        // At 0.03 per step a full tank of 100 lasts about 3334 physics steps.
        fuel =  fuel - delta_umensheniya_fuel;  // постоянно сжигаем топливо

        // Keeps firing on every step while fuel stays at or below zero, so Vzorvat_Samolet is
        // called repeatedly.
        if (fuel <=0)   //  при отрицательных значениях топлива запускаем систему аварии и падения самолёта
        {
            // Срабатываем на уничтожения самолётка
            ssilka_na_Upravlenie_Samoletom.Vzorvat_Samolet ();   // вызываем метод из класса Upravlenie_Samoletom.cs
        }

        slider_fuel.value = fuel;   // Отображение текущего количество топлива в полоске на панели
    }

    public void Deystviya_pri_Proigrishe ()
    {
        // Guard so that repeated crash calls cost only one plane and count one attempt.
        if (deystviya_pri_proigrishe_nachalis)
        {
            return;
        }

        deystviya_pri_proigrishe_nachalis = true;   //  запускаем новый уровень либо заменяем сцену менюшки на новую сцену, когда закончились жизни

        // The plane is taken off before the 3 second delay; the coroutine then checks the new
        // count.
        kolich_samoletov--;
        kolich_popitok ++;

        StartCoroutine (Deystviya_posle_Poteri_Jizni ());

    }

    IEnumerator Deystviya_posle_Poteri_Jizni ()
    {

        // WaitForSeconds uses scaled time, so the delay stalls if Time.timeScale is 0.
        yield return new WaitForSeconds(3); // задержка перед действиями

        // Progress is saved first; when no planes are left, the run is then reset and starts
        // again at scene 1, otherwise the current level reloads.
        if (kolich_samoletov <= 0)
        {
            Sohranenie_Parametrov();
            Sbros_vseh_Parametrov ();   // Если игра закончилась, т.е. кончились самолётики, то сбрасываем игровые параметры до их начального значения  в  начале игры 

            SceneManager.LoadScene(1);   // Начинаем новую "игру" заново, начиная с самого 1-го уровня
        }
        else
        {        
            Sohranenie_Parametrov();
            SceneManager.LoadScene(level);  //  Перезапуск Уровня
        }


    }

    void Zvuk_Zakanchivaetsa()
    {
        if (pause | deystviya_pri_proigrishe_nachalis)
        {
            audioSource_zakanchivaetsa.volume = 0;
            return;
        }


        // Warning sound plays only while fuel is strictly between 0 and 25.
        if (fuel < 25 &  fuel >0)
        {
            audioSource_zakanchivaetsa.volume = 1;   // Запускаем музыку, когда топливо заканчивается
        } else
        {
            audioSource_zakanchivaetsa.volume = 0;
        }

    }

    public void Proverka_dobavleniya_Samoleta()
    {
        // The threshold grows with each plane awarded: the first comes at 10000 points, the second
        // at 20000, and so on. Only one plane is granted per call, even if several thresholds have
        // been passed.
        if ( kolich_ochkov - kolich_ochkov_dlya_samoleta*(kolich_dobavlennih_samoletov+1) >= 0 )  //  я же честный игрок, поэтому самолётик выдаю ему
        {
            kolich_samoletov++;
            kolich_dobavlennih_samoletov ++;

            Play_Audio(zvuk_dobavit_samolet);  // проигрывание звука появления самолёта
            
        }
    }

    public void Vzyali_Samolet_Bonus ()
    {
        kolich_samoletov++;

        Play_Audio(zvuk_dobavit_samolet);  // проигрывание звука появления самолёта
    }


    void Play_Audio ( AudioClip clip )
    {
        audioSource.PlayOneShot(clip);
    }

    public void Deystviya_pri_Zavershenii_Urovnya ()
    {
        if (deystviya_pri_Zavershenii_Urovnya)
        {
            return;
        }

        deystviya_pri_Zavershenii_Urovnya = true;   // допоолнительная страховка для предотвращения двойного,тройного и тд запуска методов,хотя на практике ситуаций таких не зафиксированно

        // Freezes the scene; OnClick_Pause then refuses to run, because timeScale is already 0.
        Time.timeScale = 0;   // Ставим данную сцену на паузу       

        audioSource_Samolet.volume = 0;    // Призупиняем проигрывание звуков при завершении уровня
        audioSource_zakanchivaetsa.volume = 0;

        level++;   // повышаем уровень

        // Makes sure at least one attempt is recorded when a level is finished.
        if (kolich_popitok == 0)
        {
            kolich_popitok = 1;
        }

        panel_Level_Up.SetActive(true);   // Открываем панель Level_UP
    }

    public void OnClick_Zakrit_Panel_Level_Up ()
    {
        Sohranenie_Parametrov();  // сохраняем основные данные типа уровень и тд

        // level was already increased, so this loads the next scene by build index.
        SceneManager.LoadScene(level);  //Запускаем новый уровень
    }

    public void OnClick_Pause()
    {
        // Already paused or frozen; returning here stops the saved volumes being overwritten with
        // 0.
        if (Time.timeScale==0)
        {
            return;   
        }

        pause = true;
        // The volumes are remembered so that OnClick_Pusk can restore them exactly.
        volume_zvuk_Samoleta = audioSource_Samolet.volume;
        audioSource_Samolet.volume = 0;

        volume_zvuk_zakanch_fuel = audioSource_zakanchivaetsa.volume;
        audioSource_zakanchivaetsa.volume = 0;

        Time.timeScale = 0;
    }

    public void OnClick_Pusk ()
    {
        // Not paused; returning here stops the stored volumes being reapplied.
        if (Time.timeScale==1)
        {
            return;   
        }

        pause = false;

        audioSource_Samolet.volume = volume_zvuk_Samoleta;

        audioSource_zakanchivaetsa.volume = volume_zvuk_zakanch_fuel;

        Time.timeScale = 1;
    }

}
