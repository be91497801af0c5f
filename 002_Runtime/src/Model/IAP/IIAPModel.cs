/*
 * Reads and stores whether the no-ads purchase has been made.
 */
namespace Runtime.Model.IAP
{
 public interface IIAPModel
 {
  bool HasNoAdsPurchased();
  void SetNoAdsPurchased(bool result);
 }  
}
