// Stand-in for the game's server (the controller page ServerCallHandler posts to), for in-app
// verification: a loopback HTTP server that reads the form field callParams in the protocol's
// encoding and answers in its FinalServerResponse shape. A purchase is unverified unless the host
// verified its product (Verify).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public sealed class PurchaseServer : IDisposable
{
    const string EncryptionKey = "YOUR_ENCRYPTION_KEY";
    const string InAppPage = "gw3d_inAppServerLogs.aspx";
    readonly HttpListener listener = new HttpListener();
    readonly HashSet<string> verified = new HashSet<string>();

    // The controller page's address, for the setting GAME_SERVER_URL.
    public string Url { get; }

    // The call_params of each request received.
    public readonly List<JsonElement> Requests = new List<JsonElement>();

    // Host side: when set, sent (encoded) instead of the answer.
    public string Reply;

    public PurchaseServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Url = "http://127.0.0.1:" + port + "/client/controllerPage.aspx";
        Task.Run(Serve);
    }

    // Host side: purchases of this product are reported as verified.
    public void Verify(string productId)
    {
        lock (verified) verified.Add(productId);
    }

    async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            byte[] bytes = new byte[0];
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                bytes = Encoding.UTF8.GetBytes(Code(Answer(Code(HttpUtility.ParseQueryString(body)["callParams"] ?? ""))));
            }
            catch (Exception) { context.Response.StatusCode = 400; }
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(string request)
    {
        JsonElement call = JsonDocument.Parse(request).RootElement.GetProperty("call_params").Clone();
        lock (Requests) Requests.Add(call);
        if (Reply != null) return Reply;
        string product = JsonDocument.Parse(call.GetProperty("jsonData").GetString()).RootElement.GetProperty("productId").GetString();
        bool ok;
        lock (verified) ok = call.GetProperty("PageName").GetString() == InAppPage && verified.Contains(product);
        Dictionary<string, string> response = new Dictionary<string, string>();
        response["ResponseStatus"] = JsonSerializer.Serialize(new
        {
            info = new Dictionary<string, string> { [ok ? "1" : "14"] = ok ? "Purchase verified." : "Purchase not verified." },
            status = ok ? "Success" : "Failure"
        });
        if (ok) response["InAppPurchase"] = JsonSerializer.Serialize(new { gangId = 1, status = "Success" });
        return JsonSerializer.Serialize(new { ServerResponse = new { Response = response } });
    }

    // The protocol's encoding (its own inverse): each character XORed with every key character.
    static string Code(string text)
    {
        StringBuilder result = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            char ch = c;
            foreach (char k in EncryptionKey) ch ^= k;
            result.Append(ch);
        }
        return result.ToString();
    }

    public void Dispose() => listener.Close();
}
