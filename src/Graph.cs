using UnityEngine;

public class Graph : MonoBehaviour
{
    public int[,,] moneyMovement;
    int maxDays = 500;
    int maxType = 31;

    //(0)SUBSCRIPTION (1)RENT (2)SALE (3)CINEMA (4)EVENT (5)MATERIAL (6)SUBARRIE (7)TERRAIN (8)DONATION(9)BICYCLE(10)SPACE(11)UNDERGROUND(12)BUILDING (13)NEWBLOCK (14)MERCHAN
    //(15)PROMO (16)INTERESTS (17)TAXES (18)STAFF (19)MARKETING (20)EXTRASCR (21)ANTENAS (22)CLIENT (23)CENTRALTV (24)PAYGAME

    void Start()
    {

        // Indexed as [player 0..2, day 0..499, type 0..30]; day 0 doubles as the running total for
        // each type.
        moneyMovement = new int[3, maxDays, maxType];
        for (int p = 0; p <= 2; p++)
        {
            for (int d = 0; d < maxDays; d++)
            {
                for (int i = 0; i < maxType; i++)
                {
                    moneyMovement[p, d, i] = 0;
                }
            }
        }
    }

    public void InsertMovement(int playerInt, int day, int type, int quantity)
    {
        // Days past the last slot all pile into day 499 instead of throwing an out-of-range error.
        if (day >= maxDays)
        {
            day = maxDays - 1;
        }
        // Stores magnitudes only; the sign of a movement is decided later by GiveMoney per type.
        quantity = Mathf.Abs(quantity);
        // If day is 0 this line and the next both hit the same cell, so a day-0 movement is
        // counted twice in the total.
        moneyMovement[playerInt, day, type] += quantity;
        //inserta en movimientos totales
        moneyMovement[playerInt, 0, type] += quantity;
    }

    public int GiveMoney(int playerInt, int moneyInit)
    {
        // Works on the day-0 totals only, so the result is the starting money plus income types
        // minus spending types.
        int valr = moneyInit;
        int i = 0;
        //sumar ingresos
        valr += moneyMovement[playerInt, i, 1]; //rent
        //restar compras
        valr -= moneyMovement[playerInt, i, 0]; //buy movie
        // Types 11, 25 to 30 and any type not listed here never change the result even if
        // InsertMovement records them.
        valr -= moneyMovement[playerInt, i, 15]; //promo
        valr -= moneyMovement[playerInt, i, 19]; //tv commercials
        valr -= moneyMovement[playerInt, i, 2]; //winfow sale
        valr -= moneyMovement[playerInt, i, 5]; //materials
        valr -= moneyMovement[playerInt, i, 3]; //tienda
        valr -= moneyMovement[playerInt, i, 4]; //evento
        valr -= moneyMovement[playerInt, i, 18]; //Staff
        valr += moneyMovement[playerInt, i, 6]; //subarriendo
        valr -= moneyMovement[playerInt, i, 7]; //comprar terreno
        valr -= moneyMovement[playerInt, i, 16]; //interests
        valr -= moneyMovement[playerInt, i, 10]; //pedestrian space
        valr += moneyMovement[playerInt, i, 22]; //new client
        valr -= moneyMovement[playerInt, i, 11]; //metro comprar
        valr -= moneyMovement[playerInt, i, 9]; //ciclopato comprar
        valr += moneyMovement[playerInt, i, 20]; //extra screens
        valr -= moneyMovement[playerInt, i, 23]; //central tv
        valr -= moneyMovement[playerInt, i, 21]; //aitenas
        valr += moneyMovement[playerInt, i, 8]; //donation
        valr -= moneyMovement[playerInt, i, 17]; //taxes
        valr += moneyMovement[playerInt, i, 12]; //salidas compra edificio
        valr -= moneyMovement[playerInt, i, 13]; //compra edificio
        valr -= moneyMovement[playerInt, i, 14]; //compra edificio
        valr -= moneyMovement[playerInt, i, 24]; //paygame

        return valr;
    }
}
