/*
 * Fills the stage info panel for the selected castle with its name, the map title and a chapter
 * label built from the castle ID. The two Init overloads do identical work for a Map or an
 * Opt_Map.
 */
using UnityEngine;

public class UIBigMapGuanKaInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public SpriteText UICastleTitle;
    public SpriteText MapTitle;
    public SpriteText Level;

    public void Init(Map map)
    {
        UIMapCastle castle = UIMapCastle.SelectCastle;
        UICastleTitle.Text = castle.InitCastleName;
        MapTitle.Text = map.Init_Title;

        int id = UIMapCastle.SelectCastle.ID;
        // The label is the output of arbChange.GetChsNumber for the castle ID, placed between 第
        // and 章.
        string text = "第" + arbChange.GetChsNumber(id) + "章";
        Level.Text = text;
    }

    public void Init(Opt_Map map)
    {
        UIMapCastle castle = UIMapCastle.SelectCastle;
        UICastleTitle.Text = castle.InitCastleName;
        MapTitle.Text = map.Init_Title;

        int id = UIMapCastle.SelectCastle.ID;
        string text = "第" + arbChange.GetChsNumber(id) + "章";
        Level.Text = text;
    }
}
