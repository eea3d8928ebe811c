using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the scripts. It loads the main menu, then reads typed
/// commands, one a line, until the input ends or the game quits, and prints the screen after each.
/// </summary>
public static class Program
{
    const string commands = "frames N, key P|Space|Escape, click BUTTON, touch A B [Enter|Stay|Exit], pause, quit";

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        System.Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = System.Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                string answer = Run(words);
                System.Console.WriteLine(answer ?? Screen());
            }
        }
    }

    /// <summary>
    /// Runs one command; null when it ran, else the line that says what is wrong.
    /// </summary>
    static string Run(string[] words)
    {
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "frames":
                int count = 1;
                if (words.Length > 1 && !int.TryParse(name, out count))
                {
                    return "Not a number of frames: '" + name + "'";
                }
                for (int i = 0; i < count; i++)
                {
                    Engine.Frame();
                }
                return null;
            case "key":
                if (!System.Enum.TryParse(name, out KeyCode key))
                {
                    return "No key '" + name + "'; keys: P, Space, Escape";
                }
                Engine.Press(key);
                Engine.Frame();
                return null;
            case "click":
                if (!Scenes.Click(name))
                {
                    return "No active button '" + name + "'; buttons: " + string.Join(", ", Buttons(GameObject.Find("Canvas").transform));
                }
                Engine.Frame();
                return null;
            case "touch":
                if (words.Length < 3 || !Engine.Touch(name, words[2], words.Length > 3 ? words[3] : "Enter"))
                {
                    return "No contact: touch takes an active object's name, then the name or tag of another with its collider on, "
                        + "e.g. Player with Block, BlockEnd, zombie, Barrel, Spikes, Coin or Death; BlastArea with zombie or Player; "
                        + "EndChecker with Block; GroundCheck with Ground; Destroyer with zombie; CarGroundExplos with Player";
                }
                Engine.Frame();
                return null;
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                return null;
            case "quit":
                Application.Quit();
                return null;
        }
        return "Unknown command '" + words[0] + "'; commands: " + commands;
    }

    /// <summary>
    /// The scene, the time scale, where the car and the camera stand, and each active view with
    /// what its texts, sliders, images and buttons show.
    /// </summary>
    static string Screen()
    {
        string screen = "Scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale;
        GameObject car = GameObject.Find("Player");
        if (car != null)
        {
            screen += "\nCar " + car.transform.position + ", camera " + Camera.main.transform.position;
        }
        foreach (Transform view in GameObject.Find("Canvas").transform)
        {
            if (view.gameObject.activeSelf)
            {
                screen += "\n" + view.gameObject.name + ": " + string.Join(", ", Describe(view));
            }
        }
        return screen;
    }

    static List<string> Describe(Transform parent)
    {
        List<string> parts = new List<string>();
        foreach (Transform child in parent)
        {
            GameObject obj = child.gameObject;
            if (!obj.activeSelf)
            {
                continue;
            }
            string part = obj.name;
            Text text = obj.GetComponent<Text>();
            Slider slider = obj.GetComponent<Slider>();
            Image image = obj.GetComponent<Image>();
            Button button = obj.GetComponent<Button>();
            if (text != null)
            {
                part += " \"" + text.text + "\"";
            }
            if (slider != null)
            {
                part += " " + slider.value.ToString("0.##") + "/" + slider.maxValue.ToString("0.##");
            }
            if (image != null)
            {
                part += image.sprite != null ? " [" + image.sprite.name + "]" : " " + image.fillAmount.ToString("0.00");
            }
            if (button != null && !button.interactable)
            {
                part += " (off)";
            }
            parts.Add(part);
            parts.AddRange(Describe(child));
        }
        return parts;
    }

    static List<string> Buttons(Transform parent)
    {
        List<string> names = new List<string>();
        foreach (Transform child in parent)
        {
            if (child.gameObject.activeSelf && child.GetComponent<Button>() != null)
            {
                names.Add(child.gameObject.name);
            }
            if (child.gameObject.activeSelf)
            {
                names.AddRange(Buttons(child));
            }
        }
        return names;
    }
}
