/*
 * Plays the game through Igrok as a player would. Each test writes a prefs file, boots the engine,
 * sends command lines, and checks the printed snapshot, PlayerPrefs and live scene objects. The
 * engine, the held keys and PlayerPrefs.txt in the working folder are static and shared, so the
 * assembly attribute below runs the tests one after another. Start and Uroven reboot the engine,
 * which clears the previous test's scene. Frames are 0.02 s, so a command of 50 frames is one
 * second of game time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Каждая работа игры через сцены примера, как игрок: клавиши, щелчки, экран.
public class Testy
{
    static string Start(params string[] prefs)
    {
        // The filePath setter drops the cached dictionary, so the next read sees the file just
        // written and not a previous test's values.
        File.WriteAllLines("PlayerPrefs.txt", prefs);
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        return Igrok.Zapusk();
    }

    // Уровень из сохранённого прогресса: Space в меню, затем кадр загрузки.
    static Klass_Obshih_Peremennih Uroven(params string[] prefs)
    {
        // Zapusk has already run one menu frame. "1 Space" runs a frame with Space pressed, and
        // "1" runs the frame at whose start the requested level is built. If no level was built,
        // the lookup below throws.
        Start(prefs);
        Komanda("1 Space");
        Komanda("1");
        return GameObject.Find("___obshih_peremennih").GetComponent<Klass_Obshih_Peremennih>();
    }

    static string Komanda(string stroka) => Igrok.Komanda(stroka);
    static float Gromkost(string imya) => GameObject.Find(imya).GetComponent<AudioSource>().volume;
    /// <summary>
    /// Null once the plane is destroyed, because Find sees only live, active objects.
    /// </summary>
    static Transform Samolet => GameObject.Find("___Samolet")?.transform;

    // Ставит объект на z впереди самолёта (отрицательное: позади).
    static GameObject Vperedi(string imya, float z, float x = 0)
    {
        var obekt = GameObject.Find(imya);
        obekt.transform.position = new Vector3(x, 0, Samolet.position.z + z);
        return obekt;
    }

    [Fact]
    public void Menu_pokazivaet_sohranennoe()
    {
        // Kolich_Popitok is absent from the file and reads as 0.
        var ekran = Start("level=3", "level_max=5", "kolich_ochkov=120", "kolich_ochkov_max=900", "vremya_v_igre=12.5");
        foreach (var stroka in new[] { "Level: 3", "Level_Max: 5", "Score: 120", "Score_Max: 900", "Vremya_v_Igre: 12.5", "Kolich_Popitok: 0" })
            Assert.Contains($"text text_{stroka}\n", ekran);
        Assert.DoesNotContain("Zagruzki", ekran);
    }

    [Fact]
    public void Nachat_igru_zagrujaet_sohranenniy_uroven()
    {
        Start("level=7");
        Assert.Contains("text text_Vremya_Zagruzki: Загрузка...", Komanda("1 Space"));
        // The scene index equals the saved level; with no prefs at all, the clicked start below
        // gives level 1.
        Assert.StartsWith("scene 7\n", Komanda("1"));
        Start();
        Komanda("click Nachat_Igru");
        Assert.StartsWith("scene 1\n", Komanda("1"));
    }

    [Fact]
    public void Vihod_iz_menu()
    {
        Start();
        Komanda("click Close_Games");
        Assert.True(Engine.closed);
    }

    [Fact]
    public void Uroven_nachinaetsya()
    {
        Uroven("level=2", "kolich_ochkov=50", "kolich_samoletov=2");
        var ekran = Komanda("");
        // After one level frame the fuel shows 99.97, consistent with 0.03 per frame checked in
        // Toplivo_konchaetsya.
        foreach (var stroka in new[] { "scene 2", "text text_level: 2", "text text_kolich_ochkov: 50", "text text_kolich_samoletov: 2", "slider slider_fuel: 99.97" })
            Assert.Contains(stroka + "\n", ekran);
        // Keys missing from the file: level_max reads 1 and the other two read 0.
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("level_max"), PlayerPrefs.GetInt("kolich_ochkov_max"), PlayerPrefs.GetInt("kolich_dobavlennih_samoletov")));
    }

    [Fact]
    public void Polet()
    {
        Uroven();
        var z = Samolet.position.z;
        Komanda("50");
        // 50 frames of 0.02 s are one second, in which the plane covers 3.2 at its starting speed.
        Assert.Equal(3.2f, Samolet.position.z - z, 3);
        Komanda("50 UpArrow");
        Assert.InRange(Gromkost("zvuk_samoleta"), 1f, 1.03f);
        Komanda("50 DownArrow");
        Assert.InRange(Gromkost("zvuk_samoleta"), 0.27f, 0.3f);
        Komanda("50 LeftArrow");
        Assert.True(Samolet.position.x < -1);
        Assert.InRange(Samolet.rotation.eulerAngles.z, 36f, 38f);
        Komanda("20 RightArrow");
        Assert.InRange(Samolet.rotation.eulerAngles.z, -38f, -36f);
        var kamera = GameObject.Find("Main Camera").transform.position;
        // The camera keeps the plane's x and stays 5.3 behind, the offset Sceny sets up.
        Assert.Equal((Samolet.position.x, Samolet.position.z - 5.3f), (kamera.x, kamera.z));
    }

    [Fact]
    public void Finalnaya_nachinaet_zanovo()
    {
        // A saved level of 54 opens the closing screen; its start button returns to the menu with
        // score and attempts reset and the level key deleted.
        Start("level=54", "kolich_ochkov=700", "kolich_popitok=9");
        Komanda("1 Space");
        Assert.StartsWith("scene 54\n", Komanda("1"));
        Komanda("click Nachat_Igru");
        var ekran = Komanda("1");
        Assert.StartsWith("scene 0\n", ekran);
        Assert.Contains("text text_Score: 0\n", ekran);
        Assert.Contains("text text_Kolich_Popitok: 0\n", ekran);
        Assert.False(PlayerPrefs.HasKey("level"));
    }

    [Fact]
    public void Toplivo_konchaetsya()
    {
        var obsh = Uroven();
        var fuel = obsh.fuel;
        // 100 frames use 3 units of fuel, 0.03 a frame.
        Assert.Contains($"slider slider_fuel: {fuel - 3:0.00}\n", Komanda("100"));
        obsh.fuel = 20;
        // The warning sound is audible at fuel 20 and silent at 30.
        Assert.Contains("sound zvuk_zakanchivaetsa: 1.00", Komanda("1"));
        obsh.fuel = 30;
        Assert.DoesNotContain("zvuk_zakanchivaetsa", Komanda("1"));
        // 0.02 fuel is less than one frame's use, so within two frames the plane explodes and is
        // gone.
        obsh.fuel = 0.02f;
        Assert.Contains("played: vzriv, vzriv_jeltiy", Komanda("2"));
        Assert.Null(Samolet);
        Assert.True(obsh.deystviya_pri_proigrishe_nachalis);
    }

    [Fact]
    public void Zapravka()
    {
        var obsh = Uroven();
        obsh.fuel = 99;
        Vperedi("fuel", 0);
        // Refuelling over 10 frames caps fuel at 100, and the depot's sound plays at full volume.
        Assert.Contains("sound fuel: 1.00", Komanda("10"));
        Assert.Equal(100f, obsh.fuel);
        // At x 10 the depot sits on the right bank, away from the plane, and stays silent.
        Vperedi("fuel", 0, 10);
        Assert.DoesNotContain("sound fuel", Komanda("1"));
        Vperedi("fuel", 0);
        Komanda("1");
        // The refuel sound is silent during the pause and returns when play resumes.
        Komanda("click OnClick_Pause");
        Assert.Contains("sound fuel: 1.00", Komanda("click OnClick_Pusk"));
        Vperedi("fuel", 0, 10);
        Komanda("1");
        Vperedi("fuel", 0);
        Komanda("1");
        // After a loss the depot makes no sound.
        obsh.Deystviya_pri_Proigrishe();
        Assert.DoesNotContain("sound fuel", Komanda("1"));
    }

    [Fact]
    public void Pauza()
    {
        var obsh = Uroven();
        obsh.fuel = 20;
        Komanda("1");
        // Each pause is tried twice: once with the P key, then with the on-screen buttons. The 50
        // frames between the two P commands record the release, so the second P is a fresh press.
        foreach (var (pauza, pusk) in new[] { ("1 P", "1 P"), ("click OnClick_Pause", "click OnClick_Pusk") })
        {
            Komanda(pauza);
            var (z, fuel) = (Samolet.position.z, obsh.fuel);
            var ekran = Komanda("50 UpArrow");
            Assert.DoesNotContain("sound zvuk_samoleta", ekran);
            Assert.DoesNotContain("sound zvuk_zakanchivaetsa", ekran);
            // While paused, position and fuel do not change, even with UpArrow held.
            Assert.Equal((z, fuel), (Samolet.position.z, obsh.fuel));
            ekran = Komanda(pusk);
            // After resuming, the plane sound is back at 0.64 and the warning at full volume.
            Assert.Contains("sound zvuk_samoleta: 0.64", ekran);
            Assert.Contains("sound zvuk_zakanchivaetsa: 1.00", ekran);
        }
    }

    [Fact]
    public void Vihod_sohranyaet_progress()
    {
        Uroven("kolich_popitok=2", "kolich_ochkov=40", "kolich_samoletov=3");
        Komanda("50");
        Komanda("click onClick_Exit_Game");
        Assert.True(Engine.closed);
        // Resetting the path makes the next read use the file that quitting wrote.
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        var ekran = Igrok.Zapusk();
        // Exiting counted one more attempt (2 to 3), and 50 frames showed up as 1.0 seconds of
        // game time.
        foreach (var stroka in new[] { "Kolich_Popitok: 3", "Score: 40", "Level: 1", "Level_Max: 1", "Vremya_v_Igre: 1.0" })
            Assert.Contains("text text_" + stroka, ekran);
        Assert.Equal(3, PlayerPrefs.GetInt("kolich_samoletov"));

        // Закрытие окна тоже сохраняет; выход во время проигрыша попытку не добавляет.
        var obsh = Uroven("kolich_popitok=2");
        obsh.kolich_ochkov = 90;
        // Closing the window directly, without the exit button.
        Engine.Quit();
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        // A score of 90 is saved and also becomes the best score.
        Assert.Equal((90, 90, 2), (PlayerPrefs.GetInt("kolich_ochkov"), PlayerPrefs.GetInt("kolich_ochkov_max"), PlayerPrefs.GetInt("kolich_popitok")));
        obsh = Uroven("kolich_popitok=2");
        obsh.Deystviya_pri_Proigrishe();
        Komanda("click onClick_Exit_Game");
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        Assert.Equal(3, PlayerPrefs.GetInt("kolich_popitok"));
    }

    [Fact]
    public void Strelba()
    {
        var obsh = Uroven();
        // No frame runs between these two commands, so LeftControl counts as held the whole time,
        // and a single bullet results.
        Komanda("1 LeftControl");
        Komanda("2 LeftControl");
        Assert.Single(Object.FindObjectsOfType<Pulya>());
        Komanda("60");
        Assert.Empty(Object.FindObjectsOfType<Pulya>());   // промах: пуля живёт 1.2 с
        // Each pair is a target and the points its hit adds; the target is put 4 ahead of the
        // plane.
        foreach (var (imya, ochki) in new[] { ("korabl", 30), ("fuel", 80), ("vertolet", 60), ("shar", 60), ("shattle", 100) })
        {
            var bilo = obsh.kolich_ochkov;
            Vperedi(imya, 4);
            Komanda("1 LeftControl");
            // Within 10 frames the bullet whistles, hits and explodes.
            Assert.Contains("played: svist_puli, vzriv, vzriv_jeltiy", Komanda("10"));
            Assert.Equal(bilo + ochki, obsh.kolich_ochkov);
            Assert.Null(GameObject.Find(imya));
            Assert.Empty(Object.FindObjectsOfType<Pulya>());
        }
        // A bullet hitting the bank gives a yellow explosion and is removed, but the bank itself
        // stays.
        Vperedi("bereg_levij", 80);
        Komanda("1 LeftControl");
        Assert.Contains("vzriv_jeltiy", Komanda("15"));
        Assert.Empty(Object.FindObjectsOfType<Pulya>());
        Assert.NotNull(GameObject.Find("bereg_levij"));

        // Кнопка на экране стреляет, пока нажата.
        Komanda("click On_Enter_Vistrel");
        // Holding the on-screen button keeps firing; after release, 70 frames (1.4 s) outlast the
        // 1.2 s bullet life.
        Assert.Contains("svist_puli", Komanda("70"));
        Komanda("click On_Exit_Vistrel");
        Komanda("70");
        Assert.Empty(Object.FindObjectsOfType<Pulya>());
    }

    [Fact]
    public void Samolet_za_ochki()
    {
        // The score starts 20 below 10000. The ship's 30 crosses it and adds a plane (4 to 5); the
        // depot's 80 gives 10090 and crosses nothing. 19950 plus the balloon's 60 crosses 20000
        // and gives 6.
        var obsh = Uroven("kolich_ochkov=9980");
        foreach (var (imya, samoletov) in new[] { ("korabl", 5), ("fuel", 5), ("shar", 6) })
        {
            if (imya == "shar") obsh.kolich_ochkov = 19950;
            Vperedi(imya, 4);
            Komanda("1 LeftControl");
            var ekran = Komanda("10");
            Assert.Contains($"text text_kolich_samoletov: {samoletov}\n", ekran);
            Assert.Equal(imya != "fuel", ekran.Contains("dobavit_samolet"));
        }
    }

    [Fact]
    public void Bonus()
    {
        Uroven();
        // The bonus is 1.5 ahead. It turns 3 degrees about y per frame, and within 20 frames the
        // plane takes it for a fifth plane.
        var bonus = Vperedi("samolet_bonus", 1.5f).transform;
        var ugol = bonus.rotation.eulerAngles.y;
        Komanda("1");
        Assert.Equal(3f, bonus.rotation.eulerAngles.y - ugol, 2);
        var ekran = Komanda("20");
        Assert.Contains("text text_kolich_samoletov: 5\n", ekran);
        Assert.Contains("played: dobavit_samolet", ekran);
        Assert.Null(GameObject.Find("samolet_bonus"));
    }

    [Fact]
    public void Tehnika()
    {
        Uroven("level=24");   // граница 20: трогаются почти сразу
        var korabl = GameObject.Find("korabl").transform;
        // With no turn the ship faces +z and so moves forward along the river.
        korabl.rotation = Quaternion.identity;   // смотрит вперёд по реке
        var shar = Vperedi("shar", 100, -3).transform;
        var z = shar.position.z;
        Komanda("300");
        Assert.True(korabl.position.z > 21);
        Assert.Equal(z, shar.position.z);   // дальше 24: спит

        var shattle = GameObject.Find("shattle").transform;
        var pereskok = false;
        // Over 450 frames the shuttle stays within x -26.2 to 26.2, and at least once jumps more
        // than 40 in one frame.
        for (int i = 0; i < 450; i++)
        {
            var x = shattle.position.x;
            Komanda("1");
            Assert.InRange(shattle.position.x, -26.2f, 26.2f);
            pereskok |= System.Math.Abs(shattle.position.x - x) > 40;
        }
        Assert.True(pereskok);

        // На берегу разворот на 180 градусов.
        var vint = GameObject.Find("vertolet").transform.GetChild(1);
        var vint_ugol = vint.rotation;
        foreach (var imya in new[] { "korabl", "shar", "vertolet", "vertolet_s" })
        {
            // At x -5.5 each object's box overlaps the left bank, whose box ends at x -5.
            var t = Vperedi(imya, 30, -5.5f).transform;
            var ugol = t.rotation.eulerAngles.y;
            Komanda("1");
            // The change in y angle is taken modulo 360 so that crossing 180 still compares as a
            // half turn.
            Assert.Equal(180, (t.rotation.eulerAngles.y - ugol + 360) % 360, 1);
        }
        var z_korablya = korabl.position.z;
        Komanda("10");
        Assert.True(korabl.position.z < z_korablya - 0.3f);   // после разворота плывёт назад
        Assert.NotEqual(vint_ugol, vint.rotation);

        // A balloon 7 behind the plane is removed; a ship 5 behind stays.
        Vperedi("shar", -7, -3);
        Vperedi("korabl", -5, -3);
        Komanda("1");
        Assert.Null(GameObject.Find("shar"));
        Assert.NotNull(GameObject.Find("korabl"));

        Uroven("level=27");   // граница 10: не трогаются никогда
        Komanda("300");
        // The ship is still at z 20, where Sceny placed it.
        Assert.Equal(20f, GameObject.Find("korabl").transform.position.z);
    }

    [Fact]
    public void Vertolet_strelyaet()
    {
        var obsh = Uroven();
        // The helicopter 12 ahead fires back toward the plane; its bullet first hits the ship 6
        // ahead, which scores 30, and a later one destroys the plane.
        Vperedi("vertolet_s", 12).transform.rotation = Quaternion.Euler(0, 180, 0);   // смотрит на самолёт
        Vperedi("korabl", 6);
        Komanda("1");
        Assert.Single(Object.FindObjectsOfType<Pulya_vert>());
        Assert.Contains("svist_puli_vert", Komanda("15"));
        Assert.Equal((30, true), (obsh.kolich_ochkov, GameObject.Find("korabl") == null));
        Komanda("30");
        Assert.Null(Samolet);
    }

    [Fact]
    public void Avariya_i_proigrish()
    {
        Uroven("level=2", "kolich_samoletov=2", "kolich_popitok=5", "kolich_ochkov=70", "kolich_ochkov_max=500");
        // The ship is 1.5 ahead, under the 2 at which the two boxes overlap, so the crash is
        // immediate.
        Vperedi("korabl", 1.5f);
        var ekran = Komanda("2");
        Assert.Null(Samolet);
        Assert.Contains("played: vzriv, vzriv_jeltiy", ekran);
        Assert.DoesNotContain("sound zvuk_samoleta", ekran);
        // 140 frames after the crash the level has not restarted; within 12 more it reloads the
        // same scene with one plane fewer and one more attempt.
        Komanda("140");
        Assert.Null(Samolet);
        ekran = Komanda("12");
        Assert.StartsWith("scene 2\n", ekran);
        Assert.Contains("text text_kolich_samoletov: 1\n", ekran);
        Assert.Equal((1, 6), (PlayerPrefs.GetInt("kolich_samoletov"), PlayerPrefs.GetInt("kolich_popitok")));

        // Последний самолёт в землю: забег сначала, лучшее и попытки остаются.
        GameObject.Find("___obshih_peremennih").GetComponent<Klass_Obshih_Peremennih>().kolich_ochkov = 800;
        // At x 6 the plane overlaps the right bank, whose box spans x 5 to 15.
        Samolet.position = new Vector3(6, 0, 0);
        Komanda("152");
        Assert.StartsWith("scene 1\n", Komanda("1"));
        // The run restarts from level 1 with score 0 and 4 planes, while the best level, the best
        // score and the attempts (now 7) are kept.
        Assert.Equal((1, 0, 4, 0), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("kolich_ochkov"), PlayerPrefs.GetInt("kolich_samoletov"), PlayerPrefs.GetInt("kolich_dobavlennih_samoletov")));
        Assert.Equal((2, 800, 7), (PlayerPrefs.GetInt("level_max"), PlayerPrefs.GetInt("kolich_ochkov_max"), PlayerPrefs.GetInt("kolich_popitok")));
    }

    [Fact]
    public void Finish_urovnya()
    {
        Uroven("level=53");
        // The click still runs one frame.
        Komanda("click OnClick_Zakrit_Panel_Level_Up");   // панель скрыта: кнопка не отвечает
        Vperedi("finish", 1);
        var ekran = Komanda("2");
        // Reaching the finish stops time and shows the panel without leaving the level; ekran[..8]
        // is just the scene line.
        Assert.Equal((0f, "scene 53"), (Time.timeScale, ekran[..8]));
        Assert.Contains("panel panel_Level_Up", ekran);
        Assert.DoesNotContain("sound zvuk_samoleta", ekran);
        Komanda("click OnClick_Zakrit_Panel_Level_Up");
        Assert.StartsWith("scene 54\n", Komanda("1"));
        // Both the level and its maximum become 54, and one attempt is counted.
        Assert.Equal((54, 54, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("level_max"), PlayerPrefs.GetInt("kolich_popitok")));
    }

    [Fact]
    public void Vzrivi()
    {
        Uroven();
        Samolet.position = new Vector3(6, 0, 0);
        // The crash leaves two explosion objects; they are still there after 97 frames and gone
        // after 107.
        Assert.Contains("played: vzriv, vzriv_jeltiy", Komanda("2"));
        Komanda("95");
        Assert.Equal(2, Object.FindObjectsOfType<Vzriv>().Length);
        Komanda("10");
        Assert.Empty(Object.FindObjectsOfType<Vzriv>());
    }
}
