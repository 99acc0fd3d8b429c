/*
 * Holds the player's ring count and both lottery ticket counts.
 */
using UnityEngine;

public class SlotItemData
{
	public int ring_num;
	public int slot_lot_all_ticket;
	public int slot_lot_single_ticket;
}
