/*
 * Shared record of the chosen card id and single slot index.
 */
using UnityEngine;

namespace ellania.Slot
{
public class SlotSendData
{
	public long instance_id;
	public int single_number;
}
}
