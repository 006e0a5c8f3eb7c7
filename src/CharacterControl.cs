/*
 * Serializable character data: groups, each naming its equipped character and type by id and
 * holding its characters.
 */
using Spine.Unity;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
[System.Serializable]
public class CharacterDataBase
{
    public CharacterInFoBaseGroup[] charactersGroup;
    
}

[System.Serializable]
public class CharacterInFoBaseGroup
{
    public string groupName;
    public int idCharacterEquipted;
    public int idCharacterType;
    public CharacterInFoBase[] characters;
   

}
