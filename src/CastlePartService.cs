/*
 * Validates and prices castle parts whose GameObject names have the shape style, underscore, slot.
 * IsDetailOfCastle checks both halves of the name. GetPriceOfCastlePart reloads the XML parts list
 * on every call and looks up that same name shape. IsEnoughCoins compares the price with the
 * player's current coins.
 */
using System;
using UnityEngine;

public class CastlePartService
{
	public static bool IsDetailOfCastle(GameObject obj)
	{
		string idOfStyle = CastlePartService.ExtractStyleId(obj);
		string[] IdStyles = Enum.GetNames(typeof(CastleStylesEnum));
		// The style must exactly match one of the CastleStylesEnum member names.
		if (Array.Exists(IdStyles, id => id == idOfStyle) == false)
		{
			return false;
		}

		string idOfSlot = CastlePartService.ExtractSlotId(obj);
		int numberOfSlot;
		if (!int.TryParse(idOfSlot, out numberOfSlot))
		{
			return false;
		}
		// Only slots 1 through 27 inclusive count as castle details.
		if (numberOfSlot < 1 || numberOfSlot > 27)
		{
			return false;
		}
		return true;
	}

	public static string ExtractSlotId(GameObject detail)
	{
		string name = detail.name;
		// A name like "x_12" yields "12". With no underscore, IndexOf returns -1, so the whole
		// name comes back.
		string idOfSlot = name.Substring(name.IndexOf("_") + 1);
		return idOfSlot;
	}

	public static string ExtractStyleId(GameObject detail)
	{
		string name = detail.name;
		// Only the first character is taken, so the style id is always one letter and throws on an
		// empty name.
		string idOfStyle = name.Substring(0, 1);

		return idOfStyle;
	}

	public static uint GetPriceOfCastlePart(string idOfSlot, string idOfStyle)
	{
		TextAsset data = Resources.Load<TextAsset>("XML/parts_of_castles");
		PartsOfCastles partsOfCastles = xml_utils.readInfoAboutPartsOfCastles(data);

		CastlePartData dataOfPart = partsOfCastles.Find(
			delegate(CastlePartData dataOfPart_) {
				return dataOfPart_.name == idOfStyle + "_" + idOfSlot;
			}
		);

		// An unknown style and slot combination throws instead of returning a zero price.
		if (dataOfPart == null)
		{
			throw new Exception("There's no info about style of part of castle with 'idOfStyle' = '" + idOfStyle + "' and 'idOfSlot' = '" + idOfSlot + "'!");
		}

		uint price = dataOfPart.price;

		return price;
	}

	public static bool IsEnoughCoins(DataOfStyleOfPart partData)
	{
		uint price = CastlePartService.GetPriceOfCastlePart(partData.SlotId, partData.StyleId);
		return RewardsService.isCurrentCoinsAmountEnough(price);
	}
}
