// Stand-in for the YiJie channel SDK's JSON object (SFJSONObject), as ShopScript.cs and Letterboxing.cs use it.
// Parsing is handed to System.Text.Json; get gives a string (numbers and booleans as their text), null if absent.
using System.Text.Json;

public class SFJSONObject
{
    readonly JsonElement root;

    public SFJSONObject(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json)) root = doc.RootElement.Clone();
    }

    public object get(string name)
    {
        if (!root.TryGetProperty(name, out JsonElement value) || value.ValueKind == JsonValueKind.Null) return null;
        return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
    }
}
