// Game server stand-in: one posted action: its form fields and the player's state it is answered from.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
    public class Request
    {
        public readonly Dictionary<string, string> Form;
        public readonly JsonObject State;
        public readonly string BaseUrl;

        public Request(Dictionary<string, string> form, JsonObject state, string baseUrl)
        {
            Form = form;
            State = state;
            BaseUrl = baseUrl;
        }

        public string this[string field]
        {
            get
            {
                string value;
                return Form.TryGetValue(field, out value) ? value : null;
            }
        }

        public int Int(string field)
        {
            int value;
            return int.TryParse(this[field], out value) ? value : 0;
        }

        public JsonObject Player
        {
            get { return State["player"].AsObject(); }
        }
    }
}
