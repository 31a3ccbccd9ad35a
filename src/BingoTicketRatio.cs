/// <summary>
/// Chance in percent that a caught fish of one level carries each bingo ticket (tickets 1 to 7).
/// </summary>
public class BingoTicketRatio
{
	public int Ticket1;
	public int Ticket2;
	public int Ticket3;
	public int Ticket4;
	public int Ticket5;
	public int Ticket6;
	public int Ticket7;

	public int GetRatio(int ticketNum)
	{
		switch (ticketNum)
		{
			case 1: return Ticket1;
			case 2: return Ticket2;
			case 3: return Ticket3;
			case 4: return Ticket4;
			case 5: return Ticket5;
			case 6: return Ticket6;
			case 7: return Ticket7;
		}
		return 0;
	}
}
