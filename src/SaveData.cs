using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Assets.Standard_Assets;

/// <summary>
/// Saved counts (PlayerPrefs ints) and the objects on the table, kept across starts.
/// </summary>
public class SaveData
{
    private static SaveData mInstance = new SaveData();

    public static SaveData Instance
    {
        get { return mInstance; }
    }

    /// <summary>Tags of what lies on the table and is saved with it.</summary>
    public static readonly string[] TableTags = { "gold", "magicCoin", "Cake", "Item", "meteorolite", "Inhale", "Pebble", "Collection" };

    public int getData(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public void _saveData_one(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// The objects saved under key: one a line, "name x y z rx ry rz".
    /// </summary>
    public List<SavePos> LoadPosList(string key)
    {
        List<SavePos> list = new List<SavePos>();
        foreach (string line in PlayerPrefs.GetString(key).Split('\n'))
        {
            string[] f = line.Split(' ');
            if (f.Length != 7)
            {
                continue;
            }
            SavePos pos = new SavePos();
            pos.objectName = f[0];
            pos.position = new Vector3(Parse(f[1]), Parse(f[2]), Parse(f[3]));
            pos.rotation = new Vector3(Parse(f[4]), Parse(f[5]), Parse(f[6]));
            list.Add(pos);
        }
        return list;
    }

    /// <summary>
    /// Saves every object lying on the table (active, its collider on, moved by physics);
    /// nothing until the saved table has been put back.
    /// </summary>
    public void PlayerPrefsSavePos()
    {
        if (!StaticData.isCanCreateObject)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        foreach (string tag in TableTags)
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                Collider col = go.GetComponent<Collider>();
                if (rb == null || rb.isKinematic || (col != null && !col.enabled))
                {
                    continue;
                }
                Vector3 p = go.transform.position;
                Vector3 r = go.transform.localEulerAngles;
                sb.Append(string.Join(" ", go.name, Format(p.x), Format(p.y), Format(p.z), Format(r.x), Format(r.y), Format(r.z))).Append('\n');
            }
        }
        PlayerPrefs.SetString("pos", sb.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The coins of a first start: rows of Coin_1 across the table.
    /// </summary>
    public void CreateCoinStart()
    {
        for (int row = 0; row < 4; row++)
        {
            for (int col = 0; col < 8; col++)
            {
                Vector3 pos = new Vector3(-2.1f + col * 0.6f, 0.5f, -1f + row * 0.8f);
                MyPool.GetObject(ObjectName.Coin_1, new GameManager.LoadCallback(new myGameObject(ObjectName.Coin_1, pos, new Vector3(270, 0, 0))));
            }
        }
    }

    public void CreateCoin(SavePos pos)
    {
        MyPool.GetObject(pos.objectName, new GameManager.LoadCallback(new myGameObject(pos.objectName, pos.position, pos.rotation)));
    }

    private static float Parse(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    private static string Format(float f)
    {
        return f.ToString("R", CultureInfo.InvariantCulture);
    }
}
