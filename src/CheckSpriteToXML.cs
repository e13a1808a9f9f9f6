/*
 * Finds sprites of one atlas that no UISprite under this object uses, and writes their names to an
 * XML file. Start seeds a static list with every atlas sprite whose name contains "pao". The three
 * OnGUI buttons must then be pressed in order: gather the child UISprites, strike from the list
 * each name used by a sprite drawing from a same-named atlas, and save what remains. The list is
 * static, so every instance shares it, and it is never cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class CheckSpriteToXML : MonoBehaviour {
    //SpriterAtlas
    public UIAtlas UIAtlas1;
    /// <summary>
    /// Filled by GetAllSprite and read by CheckSprite, so CheckSprite throws until GetAllSprite has
    /// run.
    /// </summary>
    UISprite[] myUISprite;
    /// <summary>
    /// 储存需要删除的UISprite
    /// </summary>
    public static List<string> myListUISpriteData1 = new List<string>();
    
    void Start () {
        if (UIAtlas1!=null) {
            var i = UIAtlas1.spriteList.Count;
            for (var j = 0; j < i; j++) {
                // Every name that contains "pao", at its start too, is collected.
                if (UIAtlas1.spriteList[j].name.IndexOf("pao")>=0) {
                    myListUISpriteData1.Add(UIAtlas1.spriteList[j].name);
                    Debug.Log(UIAtlas1.spriteList[j].name);
                }
            }
        }
	}
    
    /// <summary>
    /// 取得所有的UISprite
    /// </summary>
    public void GetAllSprite() {
        // Passing true includes inactive children and this object itself.
        myUISprite = gameObject.transform.GetComponentsInChildren<UISprite>(true);
        Debug.Log("取得完成");
    }
    /// <summary>
    /// 怎么判断是不是用这个2个图集的,还是2个图集同名
    /// </summary>
    public void CheckSprite() {
        UISprite mySprite = null;
        for (var i = 0; i < myUISprite.Length; i++) {
            mySprite = myUISprite[i];
            // Atlases are matched by name, not by reference, so a sprite using a different atlas
            // asset with the same name still counts as a use.
            if (UIAtlas1!=null && mySprite.atlas!=null && UIAtlas1.name.Equals(mySprite.atlas.name)) {
                if (myListUISpriteData1.Contains(mySprite.spriteName)) {
                    myListUISpriteData1.Remove(mySprite.spriteName);
                }
            }
        }
        Debug.Log("挑选完成");
    }
    /// <summary>
    /// 保存不用的sprite
    /// </summary>
    public void SaveDeleteSprite() {
        XmlDocument mXmlDoc = new XmlDocument();
        //取得根节点
        XmlElement myXmlNode = mXmlDoc.CreateElement(UIAtlas1.name);
        mXmlDoc.AppendChild(myXmlNode);

        //节点下面的节点
        for (var i = 0; i < myListUISpriteData1.Count; i++) {
            XmlElement myXmlElement = mXmlDoc.CreateElement("name");
            myXmlElement.InnerXml = myListUISpriteData1[i].ToString();
            myXmlNode.AppendChild(myXmlElement);
        }
        // Written to myTestXml.xml in the project data folder, replacing any earlier file.
        mXmlDoc.Save(Application.dataPath  +"/myTestXml.xml");
        Debug.Log("保存完成");
    }
    
    void OnGUI() {
        if (GUILayout.Button("取得所有Sprite")) {
            GetAllSprite();
        }
        if (GUILayout.Button("找出不用的Sprite")) {
            CheckSprite();
        }
        if (GUILayout.Button("保存要删除不用的Sprite")) {
            SaveDeleteSprite();
        }
    }
}
