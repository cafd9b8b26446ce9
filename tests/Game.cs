using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as its start command does, on a new data folder, sends it host events and gives what it
// printed. The program reaches the time server's stand-in through http_proxy; a test that wants the server
// online starts it.
public class Game
{
    static readonly int port;

    public readonly string data = Directory.CreateTempSubdirectory().FullName;
    public string Persistent(string file) => Path.Combine(data, "persistent", file);
    public string Binaries(string file) => Path.Combine(data, "app", "zBinaries", file);

    static Game()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    public static TcpListener StartTimeServer() => TimeServer.Start(port);

    public string Run(int scene, params string[] lines)
    {
        foreach (GameObject go in GameObject.all.ToArray()) UnityEngine.Object.Destroy(go);
        // what a new process starts with
        SystemDistributionController.isMobile = false;
        typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return Capture(() => Program.Start(scene, data), lines);
    }

    public string More(params string[] lines) => Capture(() => { }, lines);

    static string Capture(Action start, string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            start();
            foreach (string line in lines) Program.Handle(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    // A saved hospital, a floor a room, saved the given minutes before now as the game counts time.
    public PlayerData Save(string folder, int minutesAgo, params string[] rooms)
    {
        DateTime now = DateTime.Now;
        PlayerData player = new PlayerData { floorPrice = 10000, money = 500, staffSlots = 52, month = now.Month, day = now.Day, year = now.Year, hour = now.Hour, minute = now.Minute - minutesAgo };
        foreach (string room in rooms) player.floors.Add(new Floor(Floor.level, new Room(room, room.Contains("Break") ? RoomType.UtilityRoom : RoomType.MedicalFacility, true)));
        player.roomBlueprint.Add(new RoomBlueprint("Male Ward", RoomRarity.Bronze, RoomType.WardRoom, 4, 3));
        player.roomBlueprint.Add(new RoomBlueprint("Female Ward", RoomRarity.Bronze, RoomType.WardRoom, 1, 3));
        Directory.CreateDirectory(Path.Combine(data, folder));
        File.WriteAllText(Path.Combine(data, folder, ".Shader15"), JsonUtility.ToJson(new PlayerJsonWrapper { playerData = player }, true));
        return player;
    }

    public PlayerData Player(string path) => JsonUtility.FromJson<PlayerJsonWrapper>(File.ReadAllText(path)).playerData;

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
