using UnityEngine;

/// <summary>
/// Just for the avatar.
/// </summary>
[CreateAssetMenu(fileName = "Person", menuName = "Data/Person", order = 1)]
public class Person : ScriptableObject
{
    /// <summary>
    /// The avatar.
    /// </summary>
    public Sprite avatar;

    /// <summary>
    /// Getter.
    /// </summary>
    public Sprite Avatar { get => avatar; set => avatar = value; }
}
