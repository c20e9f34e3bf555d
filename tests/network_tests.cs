/*
 * Runs each test against a Python campaign server started on a free loopback port, with the
 * engine's hosts pointed at it. Tests start fetching by adding cp_init, then poll cp_manager's
 * private _visual_data through reflection until the expected number of campaigns has loaded.
 * Dispose kills the server after each test, and start_server kills any earlier one, so a test can
 * restart the server with different data.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs against the campaign server stand-in, started on this machine for each test.
/// </summary>
public class network_tests : IDisposable
{
    static string _promo = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/promo");
    const string _LINKS = "https://store.example/apps/";
    Process _server;

    void start_server(string data)
    {
        // The first test starts a second server for its second run, so the first one is killed
        // here.
        _server?.Kill();
        // Binding port 0 makes the system choose a free port; the listener is stopped so the
        // server can bind that port itself.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        _server = Process.Start(new ProcessStartInfo("python3", new[] { Path.Combine(_promo, "../promo_server.py"), port.ToString(), data }) { RedirectStandardError = true });
        engine.hosts(port);
        // The server is ready once a TCP connection succeeds; until allows up to 2000 frames of
        // polling.
        Assert.True(engine.until(() =>
        {
            try
            {
                new TcpClient("127.0.0.1", port).Dispose();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }));
    }

    public void Dispose()
    {
        _server?.Kill();
    }

    /// <summary>
    /// A data folder for the server: the given campaigns, with the stand-in's images when asked.
    /// </summary>
    static string data(string campaigns, bool with_images = true)
    {
        // Each call gets its own temporary folder, so tests never share server data.
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "campaigns.json"), campaigns);
        // The filter keeps every image when with_images is true and none when it is false.
        foreach (string image in Directory.GetFiles(_promo, "*.png").Where(_ => with_images))
        {
            File.Copy(image, Path.Combine(folder, Path.GetFileName(image)));
        }
        return folder;
    }

    static int loaded_campaigns()
    {
        ICollection loaded = (ICollection)typeof(cp_manager).GetField("_visual_data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cp_manager.Instance);
        // A field that has not been set yet counts as zero campaigns.
        return loaded == null ? 0 : loaded.Count;
    }

    static void start_fetch()
    {
        // Adding cp_init starts the fetch; engine.new_run clears its started-once flag so every
        // run can start it again.
        new GameObject("cp_init").AddComponent<cp_init>();
    }

    [Fact]
    public void the_campaign_images_load_and_a_second_run_takes_them_from_the_cache()
    {
        engine.new_run();
        start_server(_promo);
        start_fetch();
        Assert.True(engine.until(() => loaded_campaigns() == 2));

        // Persistent data is kept but the new server has no images, so two campaigns loading
        // proves the images came from the cache.
        engine.new_run(keep_data: true);
        start_server(data(File.ReadAllText(Path.Combine(_promo, "campaigns.json")), with_images: false));
        start_fetch();
        Assert.True(engine.until(() => loaded_campaigns() == 2));
    }

    [Fact]
    public void an_image_whose_size_does_not_match_its_campaign_is_left_out()
    {
        engine.new_run();
        // Both campaigns declare a 600 by 300 size under the keys as spelled here; the checks
        // below expect campaign b to be rejected and only a to remain.
        start_server(data("[{\"normal_image_id\": 1, \"noraml_width\": 600, \"noraml_height\": 300, \"link\": \"" + _LINKS + "a\"}, {\"normal_image_id\": 2, \"noraml_width\": 600, \"noraml_height\": 300, \"link\": \"" + _LINKS + "b\"}]"));
        start_fetch();

        Assert.True(engine.until(() => engine.output.ToString().Contains("ERROR validations") && loaded_campaigns() == 1));
        Assert.Equal(_LINKS + "a", cp_manager.Instance.GetCpData().link);
    }

    [Fact]
    public void no_running_campaign_stops_the_fetching()
    {
        engine.new_run();
        start_server(data("[]"));
        start_fetch();
        Assert.True(engine.until(() => engine.output.ToString().Contains("no campaign is running")));

        // 31 seconds is about 1034 frames; an empty coroutine list afterwards means nothing was
        // scheduled to fetch again.
        engine.frames(31);

        Assert.Empty(MonoBehaviour.coroutines);
    }

    [Fact]
    public void the_popup_shows_a_campaign_once_in_3_hours_and_opens_its_link()
    {
        engine.new_run();
        start_server(_promo);
        // No start_fetch here: the scene is expected to begin loading campaigns itself.
        game_scene scene = new game_scene(6);
        Assert.True(engine.until(() => loaded_campaigns() == 2));
        int closed = 0;

        Assert.True(scene.cp.Show(() => closed++));
        // A second Show straight after the first returns false, and its callback is never counted.
        Assert.False(scene.cp.Show(() => closed++));
        Assert.True(scene.cp.GetComponent<Canvas>().enabled);
        Assert.NotNull(scene.cp.transform.Find("img").GetComponent<Image>().sprite);
        scene.cp.GoToLink();
        // Only the accepted Show's callback runs on closing, so closed ends at 1.
        scene.cp.OutsideClicked();

        Assert.Equal(1, closed);
        Assert.False(scene.cp.GetComponent<Canvas>().enabled);
        Assert.Contains("open url: " + _LINKS, engine.output.ToString());
        Assert.False(scene.cp.Show(() => closed++));
    }

    [Fact]
    public void the_connection_check_follows_the_request()
    {
        engine.new_run();
        start_server(_promo);
        GameObject connection = new GameObject("connection");
        connection.AddComponent<connection_manager_init>();
        Assert.True(engine.until(() => connection_manager.Instance.HasConnection));

        // Nothing answers on port 1, so re-running init with a new MonoBehaviour must report no
        // connection.
        engine.hosts(1);
        connection_manager.Instance.init(connection.AddComponent<MonoBehaviour>());
        Assert.True(engine.until(() => !connection_manager.Instance.HasConnection));
    }
}
