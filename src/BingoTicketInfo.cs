/*
 * Shows or hides each of seven ticket markers according to whether the matching ticket ratio is
 * above zero; goTickets needs at least seven entries in ticket order.
 */
using UnityEngine;

//-----------------------------------------------
// 빙고 티켓 획득 정보
//-----------------------------------------------
public class BingoTicketInfo : MonoBehaviour {

	public GameObject[] goTickets;

	public void SetTicket(BingoTicketRatio ticketRatio)
	{
		goTickets[0].SetActive(ticketRatio.Ticket1 > 0);
		goTickets[1].SetActive(ticketRatio.Ticket2 > 0);
		goTickets[2].SetActive(ticketRatio.Ticket3 > 0);
		goTickets[3].SetActive(ticketRatio.Ticket4 > 0);
		goTickets[4].SetActive(ticketRatio.Ticket5 > 0);
		goTickets[5].SetActive(ticketRatio.Ticket6 > 0);
		goTickets[6].SetActive(ticketRatio.Ticket7 > 0);
	}
}
