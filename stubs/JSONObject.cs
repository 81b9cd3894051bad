// Small working replacement for the JSONObject library: the members that the game calls, handed
// on to System.Text.Json.
using System.Text.Json;

public class JSONObject
{
    private readonly JsonElement element;

    public JSONObject(string text)
    {
        element = JsonDocument.Parse(text).RootElement;
    }

    private JSONObject(JsonElement element)
    {
        this.element = element;
    }

    public JSONObject this[string key]
    {
        get { return new JSONObject(element.GetProperty(key)); }
    }

    public long i
    {
        get { return element.GetInt64(); }
    }

    public string str
    {
        get { return element.GetString(); }
    }
}
