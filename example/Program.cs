// The start: loads the main menu and runs its frames, as the engine would, then stops by itself.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 1);
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Run(3f);
        var title = Engine.Find("Title");
        Console.WriteLine("Main menu loaded: " + title.GetComponent<Text>().text);
    }
}
