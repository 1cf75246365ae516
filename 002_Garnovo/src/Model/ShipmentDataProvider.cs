/*
 * Posts order data to the shipment service and returns the waybill number read from its JSON
 * reply. GenerateWaybillNumber runs two steps, fetching the raw reply and then parsing it. Any
 * exception from either step is wrapped in a ShipmentDataProviderException, with the cause kept as
 * InnerException.
 */
using Garnovo.Model.Exceptions;
using GarnovoCommon.Model;
using GarnovoCommon.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Specialized;
using System.Text;

namespace Garnovo.Model
{
    class ShipmentDataProvider : GarnovoDataProvider
    {
        public string GenerateWaybillNumber(string data)
        {
            try
            {
                string jsonResponse = GetJsonReponseFromShipmentService(data);
                return GetWaybillNumberFromJsonResponse(jsonResponse);
            }
            catch (Exception exception)
            {
                throw new ShipmentDataProviderException("Serwis Garnovo zwrócił błąd:", exception);
            }
        }

        /// <summary>
        /// The data is sent as one form field named DATA. When IsInTestMode is exactly "true", the
        /// test endpoint is called without an Authorization header. Any other value calls the main
        /// endpoint with Basic auth, which is base64 of ASCII "login:password" taken from
        /// Resources. The reply is decoded as UTF-8.
        /// </summary>
        private string GetJsonReponseFromShipmentService(string data)
        {
            using (var client = new System.Net.WebClient())
            {
                var requestParameters = new NameValueCollection();
                requestParameters["DATA"] = data;

                byte[] sendRequest;

                if (Resources.IsInTestMode == "true")
                {
                    sendRequest = client.UploadValues(Resources.GarnovoShipmentServiceTest, "POST", requestParameters);
                }
                else
                {
                    string headerAuthorization = Convert.ToBase64String(Encoding.ASCII.GetBytes(
                            Resources.Login + ":" + Resources.Password));

                    client.Headers[System.Net.HttpRequestHeader.Authorization] = "Basic " + headerAuthorization;

                    sendRequest = client.UploadValues(Resources.GarnovoShipmentService, "POST", requestParameters);
                }

                return Encoding.UTF8.GetString(sendRequest);
            }
        }

        private string GetWaybillNumberFromJsonResponse(string jsonResponse)
        {
            JObject jsonObject;

            // A reply that is not valid JSON is reported as the service being unavailable, under a
            // fixed message.
            try
            {
                jsonObject = JObject.Parse(jsonResponse);
            }
            catch (Exception)
            {
                throw new Exception("Serwis Garnovo.pl jest w tej chwili niedostępny. Proszę spróbować później.");
            } 
                     
            ThrowExceptionIfResponseHasErrors(jsonObject);
            
            // Reached only after ThrowExceptionIfResponseHasErrors returns. If "params" or "nrgk"
            // is absent, the indexer yields null and this line throws, and GenerateWaybillNumber
            // wraps that exception.
            return jsonObject["params"]["nrgk"].ToString();
        }
    }
}
