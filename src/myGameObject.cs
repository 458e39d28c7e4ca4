using UnityEngine;

/// <summary>
/// Where a loaded object goes: its name, position and euler angles.
/// </summary>
public class myGameObject
{
    public string name;
    public Vector3 pos;
    public Vector3 qua;

    public myGameObject(string name, Vector3 pos, Vector3 qua)
    {
        this.name = name;
        this.pos = pos;
        this.qua = qua;
    }
}
