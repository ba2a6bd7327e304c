/*
 * Script-callable service that converts between two currencies from the generic repository. Each
 * Rate is treated as the value of one unit in the currency flagged IsDefault.
 */
using ProjectManagement.Model.EntityDataModel;
using Repository;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;

namespace GUI.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class CurrencyExchangeService : System.Web.Services.WebService
    {
        GenericRepository<Currency> repo;
        public CurrencyExchangeService()
        {
            repo = new GenericRepository<Currency>();
        }
        /// <summary>
        /// Examples: from Rate 2 to the default currency gives 2; from the default to Rate 4 gives
        /// 0.25; from Rate 2 to Rate 4 gives 0.5. The first two cases compute in decimal and the
        /// third in double. UseHttpGet lets script call this with a GET request.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true)]
        public double GetRate(long inCurrencyId, long outCurrencyId)
        {
            var curT = repo.GetById(outCurrencyId);
            var curF = repo.GetById(inCurrencyId);
            decimal rate;
            if (curT.IsDefault) //defaultna valuta
            {
                rate = curF.Rate;
            }
            else
            {
                if (curF.IsDefault)
                {
                    rate = 1 / curT.Rate;
                }
                else
                {
                    return (double)curF.Rate / (double)curT.Rate;
                }
            }
            return (double)rate;
        }
    }
}
