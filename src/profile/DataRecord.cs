/*
 * Holds one named statistic at level, game and global scope.
 */
using System;

public class DataRecord
{
    public string name;
    public float level = 0;
    public float game = 0;
    public float global = 0;

    public DataRecord(string name)
    {
        this.name = name;
    }

    public float GetGame()
    {
        return game;
    }

    public float GetGlobal()
    {
        return global;
    }
}
