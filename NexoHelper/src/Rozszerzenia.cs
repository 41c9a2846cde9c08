/*
 * Gathers the validation errors of business objects into one static string, bledy, which getBledy
 * returns. The IObiektBiznesowy overload clears the string and collects the object's own errors
 * through the IBusinessObject overload. It then collects the errors of every other IBusinessObject
 * participant in the same unit of work. The IBusinessObject overload only appends, so run the
 * first overload before reading getBledy to get fresh text.
 */
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.ObiektyBiznesowe;
using System.Linq;

namespace NexoHelper
{
    public static class Rozszerzenia
    {
        public static string bledy;
        internal static bool WypiszBledy(this IObiektBiznesowy obiektBiznesowy)
        {
            bledy = "";
            ((InsERT.Mox.BusinessObjects.IBusinessObject)obiektBiznesowy).WypiszBledy();
            // Participants are compared by reference, so the object already reported above is not
            // added a second time.
            foreach (InsERT.Mox.BusinessObjects.IBusinessObject item in ((InsERT.Mox.BusinessObjects.IGetUnitOfWork)obiektBiznesowy).UnitOfWork.Participants.OfType<InsERT.Mox.BusinessObjects.IBusinessObject>().Where((InsERT.Mox.BusinessObjects.IBusinessObject bo) => (object)bo != obiektBiznesowy))
            {
                item.WypiszBledy();
            }
            // Returns true whether or not any errors were found, so callers must inspect getBledy
            // instead.
            return true;
        }
        internal static bool WypiszBledy(this InsERT.Mox.BusinessObjects.IBusinessObject obiektBiznesowy)
        {
            if (obiektBiznesowy != null)
            {
                foreach (InsERT.Mox.Validation.ITypedDataErrorInfo encjaZBledami in obiektBiznesowy.InvalidData)
                {
                    foreach (InsERT.Mox.Validation.IDataError error in encjaZBledami.Errors)
                    {
                        bledy += error.ToString();
                        // Entries have no separator between them, so two errors e1 and e2 on
                        // entity type X yield "e1 na encjach:Xe2 na encjach:X".
                        bledy = bledy + " na encjach:" + encjaZBledami.GetType().Name;
                    }

                    foreach (IGrouping<InsERT.Mox.Validation.IDataError, string> fields in encjaZBledami.MemberErrors)
                    {

                        bledy += fields.Key.ToString();
                        bledy += "\nNa polach: ";
                        // Each field in a group is prefixed with its entity type, so fields a and
                        // b on type X give "X: a, X: b".
                        bledy += string.Join(", ", fields.Select((string b) => encjaZBledami.GetType().Name + ": " + b));
                    }

                   

                }
            }

            return true;
        }

        internal static string getBledy()
        {
            return bledy;
        }
    }
}
