using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Каждая работа из shared/JOBS.md через сцены примера, как игрок: клавиши, щелчки, экран.
public class Testy
{
    static string Start(params string[] prefs)
    {
        File.WriteAllLines("PlayerPrefs.txt", prefs);
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        return Igrok.Zapusk();
    }

    // Уровень из сохранённого прогресса: Space в меню, затем кадр загрузки.
    static Klass_Obshih_Peremennih Uroven(params string[] prefs)
    {
        Start(prefs);
        Komanda("1 Space");
        Komanda("1");
        return GameObject.Find("___obshih_peremennih").GetComponent<Klass_Obshih_Peremennih>();
    }

    static string Komanda(string stroka) => Igrok.Komanda(stroka);
    static float Gromkost(string imya) => GameObject.Find(imya).GetComponent<AudioSource>().volume;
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
        foreach (var stroka in new[] { "scene 2", "text text_level: 2", "text text_kolich_ochkov: 50", "text text_kolich_samoletov: 2", "slider slider_fuel: 99.97" })
            Assert.Contains(stroka + "\n", ekran);
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("level_max"), PlayerPrefs.GetInt("kolich_ochkov_max"), PlayerPrefs.GetInt("kolich_dobavlennih_samoletov")));
        Assert.True(PlayerPrefs.HasKey("level_max"));
    }

    [Fact]
    public void Polet()
    {
        Uroven();
        var z = Samolet.position.z;
        Komanda("50");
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
        Assert.Equal((Samolet.position.x, Samolet.position.z - 5.3f), (kamera.x, kamera.z));
    }

    [Fact]
    public void Finalnaya_nachinaet_zanovo()
    {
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
        Assert.Contains($"slider slider_fuel: {fuel - 3:0.00}\n", Komanda("100"));
        obsh.fuel = 20;
        Assert.Contains("sound zvuk_zakanchivaetsa: 1.00", Komanda("1"));
        obsh.fuel = 30;
        Assert.DoesNotContain("zvuk_zakanchivaetsa", Komanda("1"));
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
        Assert.Contains("sound fuel: 1.00", Komanda("10"));
        Assert.Equal(100f, obsh.fuel);
        Vperedi("fuel", 0, 10);
        Assert.DoesNotContain("sound fuel", Komanda("1"));
        Vperedi("fuel", 0);
        Komanda("1");
        Komanda("click OnClick_Pause");
        Assert.DoesNotContain("sound fuel", Komanda("click OnClick_Pusk"));
        Vperedi("fuel", 0, 10);
        Komanda("1");
        Vperedi("fuel", 0);
        Komanda("1");
        obsh.Deystviya_pri_Proigrishe();
        Assert.DoesNotContain("sound fuel", Komanda("1"));
    }

    [Fact]
    public void Pauza()
    {
        var obsh = Uroven();
        obsh.fuel = 20;
        Komanda("1");
        foreach (var (pauza, pusk) in new[] { ("1 P", "1 P"), ("click OnClick_Pause", "click OnClick_Pusk") })
        {
            Komanda(pauza);
            var (z, fuel) = (Samolet.position.z, obsh.fuel);
            var ekran = Komanda("50 UpArrow");
            Assert.DoesNotContain("sound zvuk_samoleta", ekran);
            Assert.DoesNotContain("sound zvuk_zakanchivaetsa", ekran);
            Assert.Equal((z, fuel), (Samolet.position.z, obsh.fuel));
            ekran = Komanda(pusk);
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
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        var ekran = Igrok.Zapusk();
        foreach (var stroka in new[] { "Kolich_Popitok: 3", "Score: 40", "Level: 1", "Level_Max: 1", "Vremya_v_Igre: 1.0" })
            Assert.Contains("text text_" + stroka, ekran);
        Assert.Equal(3, PlayerPrefs.GetInt("kolich_samoletov"));

        // Закрытие окна тоже сохраняет; выход во время проигрыша попытку не добавляет.
        var obsh = Uroven("kolich_popitok=2");
        obsh.kolich_ochkov = 90;
        Engine.Quit();
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        Assert.Equal((90, 90, 2), (PlayerPrefs.GetInt("kolich_ochkov"), PlayerPrefs.GetInt("kolich_ochkov_max"), PlayerPrefs.GetInt("kolich_popitok")));
        obsh = Uroven("kolich_popitok=2");
        obsh.Deystviya_pri_Proigrishe();
        Komanda("click onClick_Exit_Game");
        PlayerPrefs.filePath = "PlayerPrefs.txt";
        Assert.Equal(3, PlayerPrefs.GetInt("kolich_popitok"));
    }
}
