// Stand-in for the Firebase Realtime Database SDK (Firebase.Database): the database is an in-memory JSON tree in this process; writes change it at once and raise ValueChanged on each listened path whose value they change.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public sealed class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        JObject root = new JObject();
        readonly List<KeyValuePair<string, EventHandler<ValueChangedEventArgs>>> listeners = new List<KeyValuePair<string, EventHandler<ValueChangedEventArgs>>>();
        long pushCount;

        public DatabaseReference GetReference(string path) { return new DatabaseReference(this, Join("", path)); }

        internal static string Join(string path, string child)
        {
            return string.Join("/", (path + "/" + child).Split('/', StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Keys here are "-N" followed by an 18-digit counter, so they sort in push order. The SDK
        /// builds its push keys from a timestamp and random characters.
        /// </summary>
        internal string NextPushKey() { return "-N" + (++pushCount).ToString("D18"); }

        internal DataSnapshot Read(string path)
        {
            JToken node = root;
            foreach (string key in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                node = (node as JObject)?[key];
            if (node is JObject obj && !obj.HasValues) node = null;
            return new DataSnapshot(path.Split('/').Last(), node?.DeepClone());
        }

        // Each write is a path and a value (null deletes); all land before any event is raised.
        internal Task Write(IEnumerable<KeyValuePair<string, JToken>> writes)
        {
            List<KeyValuePair<string, EventHandler<ValueChangedEventArgs>>> listening = listeners.ToList();
            List<string> before = listening.Select(l => Read(l.Key).GetRawJsonValue()).ToList();
            foreach (KeyValuePair<string, JToken> write in writes)
                Set(write.Key.Split('/', StringSplitOptions.RemoveEmptyEntries), write.Value);
            Prune(root);
            for (int i = 0; i < listening.Count; i++)
            {
                DataSnapshot after = Read(listening[i].Key);
                if (after.GetRawJsonValue() != before[i]) listening[i].Value(this, new ValueChangedEventArgs(after));
            }
            // The returned task is already complete and never faults. The SDK's write tasks finish
            // later and can fail, for example when security rules deny the write.
            return Task.CompletedTask;
        }

        void Set(string[] keys, JToken value)
        {
            if (keys.Length == 0)
            {
                root = value as JObject ?? new JObject();
                return;
            }
            JObject parent = root;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                if (!(parent[keys[i]] is JObject child))
                {
                    child = new JObject();
                    parent[keys[i]] = child;
                }
                parent = child;
            }
            if (value == null) parent.Remove(keys[keys.Length - 1]);
            else parent[keys[keys.Length - 1]] = value.DeepClone();
        }

        // The database keeps no null values and no empty objects.
        static void Prune(JToken token)
        {
            if (!(token is JObject obj)) return;
            foreach (JProperty property in obj.Properties().ToList())
            {
                Prune(property.Value);
                if (property.Value.Type == JTokenType.Null || (property.Value is JObject o && !o.HasValues)) property.Remove();
            }
        }

        internal void AddListener(string path, EventHandler<ValueChangedEventArgs> handler)
        {
            listeners.Add(new KeyValuePair<string, EventHandler<ValueChangedEventArgs>>(path, handler));
            handler(this, new ValueChangedEventArgs(Read(path)));
        }

        internal void RemoveListener(string path, EventHandler<ValueChangedEventArgs> handler)
        {
            int index = listeners.FindIndex(l => l.Key == path && l.Value == handler);
            if (index >= 0) listeners.RemoveAt(index);
        }
    }

    public sealed class DatabaseReference
    {
        readonly FirebaseDatabase database;
        readonly string path;

        internal DatabaseReference(FirebaseDatabase database, string path)
        {
            this.database = database;
            this.path = path;
        }

        public string Key { get { return path.Length == 0 ? null : path.Split('/').Last(); } }

        public DatabaseReference Child(string pathString) { return new DatabaseReference(database, FirebaseDatabase.Join(path, pathString)); }

        public DatabaseReference Push() { return Child(database.NextPushKey()); }

        public Task SetValueAsync(object value)
        {
            // Any object Json.NET can serialize is accepted here. The SDK's SetValueAsync takes
            // only JSON-like values such as strings, numbers, booleans, dictionaries and lists.
            return database.Write(new[] { new KeyValuePair<string, JToken>(path, value == null ? null : JToken.FromObject(value)) });
        }

        public Task SetRawJsonValueAsync(string jsonValue)
        {
            return database.Write(new[] { new KeyValuePair<string, JToken>(path, JToken.Parse(jsonValue)) });
        }

        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            return database.Write(update.Select(u => new KeyValuePair<string, JToken>(FirebaseDatabase.Join(path, u.Key), u.Value == null ? null : JToken.FromObject(u.Value))).ToList());
        }

        public Task<DataSnapshot> GetValueAsync() { return Task.FromResult(database.Read(path)); }

        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { database.AddListener(path, value); }
            remove { database.RemoveListener(path, value); }
        }
    }

    public sealed class ValueChangedEventArgs : EventArgs
    {
        internal ValueChangedEventArgs(DataSnapshot snapshot) { Snapshot = snapshot; }
        public DataSnapshot Snapshot { get; private set; }
    }

    public sealed class DataSnapshot
    {
        readonly JToken value;

        internal DataSnapshot(string key, JToken value)
        {
            Key = key;
            this.value = value;
        }

        public string Key { get; private set; }
        public bool Exists { get { return value != null; } }
        public object Value { get { return ToObject(value); } }

        public IEnumerable<DataSnapshot> Children
        {
            // An array written here stays a JSON array, so its snapshot has no Children. The SDK
            // stores a list as an object keyed "0", "1" and so on, so its snapshot lists each item
            // as a child.
            get { return value is JObject obj ? obj.Properties().Select(p => new DataSnapshot(p.Name, p.Value)).ToList() : new List<DataSnapshot>(); }
        }

        public DataSnapshot Child(string path)
        {
            JToken node = value;
            foreach (string key in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
                node = (node as JObject)?[key];
            return new DataSnapshot(path.Split('/').Last(), node);
        }

        public string GetRawJsonValue() { return value?.ToString(Formatting.None); }

        // As the SDK gives them: objects as dictionaries, lists, whole numbers as long, other numbers as double.
        static object ToObject(JToken token)
        {
            switch (token)
            {
                case null: return null;
                case JObject obj: return obj.Properties().ToDictionary(p => p.Name, p => ToObject(p.Value));
                case JArray array: return array.Select(ToObject).ToList();
            }
            switch (token.Type)
            {
                case JTokenType.Integer: return token.Value<long>();
                case JTokenType.Float: return token.Value<double>();
                case JTokenType.Boolean: return token.Value<bool>();
                default: return token.Value<string>();
            }
        }
    }
}
