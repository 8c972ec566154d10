/*
 * Contract for any object that produces a decimal total.
 */
namespace Sage.Windows.Forms.AOF
{
	public interface ICalculation
	{
		decimal Calculate();
	} 
}
