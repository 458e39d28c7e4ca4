using UnityEngine;

namespace Assets.Standard_Assets
{
    /// <summary>
    /// One object on the table as saved: its name, position and rotation (euler angles).
    /// </summary>
    public class SavePos
    {
        public string objectName;
        public Vector3 position;
        public Vector3 rotation;
    }
}
