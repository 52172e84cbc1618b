/*
 * Persistent singleton of named statistics, each kept at level, game and global scope. AddTo
 * counts an occurrence in all three scopes, and Save keeps the highest value seen. New-game and
 * new-level messages reset the narrower scopes through Messenger's reflection, and
 * SerializeRecords writes one scope as text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RecordKeeper : MonoBehaviour
{
    private Dictionary<string, DataRecord> records = new Dictionary<string, DataRecord>();

    public static RecordKeeper instance;

    public void Awake()
    {
        // Any later RecordKeeper destroys its own object.
        if (instance != null) { Destroy(gameObject); return; }
        instance = this;
        transform.parent = null;
        DontDestroyOnLoad(gameObject);
    }

    public void Start()
    {
        // Listening waits for Start, after Messenger's Awake has set use. _NewGame and _NewLevel
        // are found by name, so renaming them stops the resets.
        Messenger.use.Listen("game", this);
    }

    public DataRecord Get(string name)
    {
        // An unknown name gets a zeroed record on first use.
        if (!records.ContainsKey(name)) records[name] = new DataRecord(name);
        return records[name];
    }

    public DataRecord AddTo(string name)
    {
        DataRecord record = Get(name);
        record.level += 1;
        record.game += 1;
        record.global += 1;
        return record;
    }

    public void Save(string name, float value)
    {
        DataRecord record = Get(name);
        // Each scope keeps its maximum: a level value of 3 saved with 5 becomes 5, and saved with
        // 2 stays 3.
        record.level = Mathf.Max(record.level, value);
        record.game = Mathf.Max(record.game, value);
        record.global = Mathf.Max(record.global, value);
    }

    public float GetValue(string name)
    {
        // Reads the game scope.
        return Get(name).game;
    }

    public string SerializeRecords(EnumRecordScope scope)
    {
        List<string> pieces = new List<string>();
        foreach (DataRecord record in records.Values)
        {
            // Any scope other than Level or Game reads global.
            float value = scope == EnumRecordScope.Level ? record.level : scope == EnumRecordScope.Game ? record.game : record.global;
            pieces.Add(record.name + ":" + Helpers.GenericToString(value));
        }
        // Gives name:value pairs joined by |, such as crates:12|highest:4.5.
        return string.Join("|", pieces.ToArray());
    }

    public void _NewGame(MessageNewGame msg)
    {
        // Global values are kept.
        foreach (DataRecord record in records.Values) { record.game = 0; record.level = 0; }
    }

    public void _NewLevel(MessageNewLevel msg)
    {
        foreach (DataRecord record in records.Values) record.level = 0;
    }
}
