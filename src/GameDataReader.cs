/*
 * On Awake, refills AllGuns from the CustomData/Guns resource parsed as XML. Each child of the
 * last child of the document's last node becomes a GunKind named by its element. Each child of a
 * kind becomes a Gun read from its name, price, price_type, range, clip, damage and accuracy
 * elements.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class GameDataReader : MonoBehaviour
{
	[System.Serializable]
	public class Gun
	{
		public string Name;
		public int Price;
		public string PriceType;
		public int Range, Clip, Damage, Accuracy;
	}

	[System.Serializable]
	public class GunKind
	{
		public string Name;
		public List<Gun> listOfGuns = new List<Gun> ();
	}

	public List<GunKind> AllGuns = new List<GunKind> ();

	void Awake ()
	{
		TextAsset textAsset = Resources.Load ("CustomData/Guns") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (textAsset.text);
		AllGuns.Clear ();
		foreach (XmlNode kindNode in xmlDoc.LastChild.LastChild.ChildNodes) {
			GunKind kind = new GunKind ();
			kind.Name = kindNode.Name;
			foreach (XmlNode gunNode in kindNode.ChildNodes) {
				Gun gun = new Gun ();
				gun.Name = gunNode ["name"].InnerText;
				// int.Parse throws on a non-numeric value, and a missing element gives a null
				// node, so one bad entry stops the rest of the read.
				gun.Price = int.Parse (gunNode ["price"].InnerText);
				gun.PriceType = gunNode ["price_type"].InnerText;
				gun.Range = int.Parse (gunNode ["range"].InnerText);
				gun.Clip = int.Parse (gunNode ["clip"].InnerText);
				gun.Damage = int.Parse (gunNode ["damage"].InnerText);
				gun.Accuracy = int.Parse (gunNode ["accuracy"].InnerText);
				kind.listOfGuns.Add (gun);
			}
			AllGuns.Add (kind);
		}
	}
}
