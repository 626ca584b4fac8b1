using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Старт: делает то, что плеер Unity. Строка ввода "N KEY..." держит клавиши N кадров,
/// "click NAME" нажимает кнопку на экране с обработчиком NAME; после строки печатается экран.
/// </summary>
public static class Igrok
{
    public static void Main()
    {
        Console.WriteLine(Zapusk());
        string stroka;
        while (!Engine.closed && (stroka = Console.ReadLine()) != null)
        {
            // A frame count that is not a number and an unknown key name both end up as
            // ArgumentException (Enum.Parse throws it for an unknown name), so the session goes
            // on.
            try { Console.WriteLine(Komanda(stroka)); }
            catch (ArgumentException) { Console.WriteLine($"? {stroka}"); }
        }
        if (!Engine.closed) Engine.Quit();   // конец ввода закрывает окно
    }

    public static string Zapusk()
    {
        Engine.Boot(Sceny.Postroit);
        Engine.Frame();
        return Ekran();
    }

    public static string Komanda(string stroka)
    {
        // An empty line gives no words, so no frames run and only the snapshot is printed.
        var slova = stroka.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (slova.Length == 2 && slova[0] == "click")
        {
            // Кнопка на скрытой панели не отвечает.
            Object.FindObjectsOfType<EventTrigger>().SelectMany(k => k.triggers)
                .FirstOrDefault(o => o.Method.Name == slova[1])?.Invoke();
            Kadri(1);
        }
        else if (slova.Length > 0)
        {
            if (!int.TryParse(slova[0], out var n)) throw new ArgumentException(stroka);
            Input.SetKeys(slova.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
            Kadri(n);
            // A release only registers when a frame runs. So a key repeated by the very next
            // command still counts as held, and GetKeyDown stays false for it.
            Input.SetKeys();
        }
        return Ekran();
    }

    static void Kadri(int n)
    {
        for (int i = 0; i < n && !Engine.closed; i++) Engine.Frame();
    }

    public static string Ekran()
    {
        var ekran = new StringBuilder($"scene {SceneManager.GetActiveScene().buildIndex}\n");
        foreach (var t in Object.FindObjectsOfType<Text>()) ekran.AppendLine($"text {t.gameObject.name}: {t.text}");
        foreach (var s in Object.FindObjectsOfType<Slider>()) ekran.AppendLine($"slider {s.gameObject.name}: {s.value:0.00}");
        foreach (var o in Object.FindObjectsOfType<GameObject>())
        {
            if (o.name.StartsWith("panel")) ekran.AppendLine($"panel {o.name}");
            if (o.tag != "Untagged") ekran.AppendLine($"{o.tag} {o.name} {o.transform.position} rot {o.transform.rotation.eulerAngles}");
        }
        if (Engine.played.Count > 0) ekran.AppendLine($"played: {string.Join(", ", Engine.played)}");
        // Cleared here so each snapshot lists only the clips played since the previous one.
        Engine.played.Clear();
        foreach (var a in Object.FindObjectsOfType<AudioSource>().Where(a => a.volume > 0))
            ekran.AppendLine($"sound {a.gameObject.name}: {a.volume:0.00}");
        return ekran.ToString();
    }
}
