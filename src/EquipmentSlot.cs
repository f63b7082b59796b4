/*
 * Serializable pair of a slot name and its SlotType.
 */
using System;





[Serializable]
public class EquipmentSlot {
	public	string	slotName	;
	public	SlotType	slotType	;
}
