/*
 * Asks a remote products service for shipment options and reports the outcome through an event.
 * DownloadProductsList posts the parcel parameters asynchronously and returns at once.
 * GetProductsListFromJsonResponse runs when the reply arrives and turns the JSON "products" array
 * into ProductData items. It then raises ProductsDownloadCompleted with either the list or a
 * wrapped error. Callers must subscribe to the event before calling DownloadProductsList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Garnovo.Model.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Specialized;
using GarnovoCommon.Model;
using GarnovoCommon.Properties;

namespace Garnovo.Model
{
    class ProductsDataProvider : GarnovoDataProvider
    {
        public event EventHandler<ProductsDataProviderEventArgs> ProductsDownloadCompleted;

        public void DownloadProductsList(ProductsDataProviderParams productProviderParams)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection parameters = new NameValueCollection();
                    parameters["weight"] = productProviderParams.Weight;
                    parameters["length"] = productProviderParams.Lenght;
                    parameters["width"] = productProviderParams.Width;
                    parameters["height"] = productProviderParams.Height;
                    parameters["client_id"] = productProviderParams.ClientId;
                    parameters["count"] = productProviderParams.Count;
                    parameters["delivery"] = productProviderParams.Delivery;
                    // Export and import are sent only when they differ from "PL". For example,
                    // Export "DE" adds export=DE, while "PL" leaves the key out.
                    if (productProviderParams.Export != "PL")
                    {
                        parameters["export"] = productProviderParams.Export;
                    }
                    if (productProviderParams.Import != "PL")
                    {
                        parameters["import"] = productProviderParams.Import;
                    }

                    // The handler is attached before the upload starts, so the completion cannot
                    // be missed.
                    client.UploadValuesCompleted += GetProductsListFromJsonResponse;
                    client.UploadValuesAsync(new Uri(Resources.GarnovoProductsService), "POST", parameters);
                }
            }
            catch (Exception ex)
            {
                // Only errors raised while building or starting the request surface here as
                // exceptions. Failures after that reach callers through the event.
                throw new ProductsDataProviderException("Wystąpił błąd podczas wyceniania przesyłki.", ex);
            }
        }

        private void GetProductsListFromJsonResponse(object sender, UploadValuesCompletedEventArgs args)
        {
            try
            {
                // Reading args.Result throws if the upload failed or was cancelled. The catch
                // below turns that into an event carrying the error.
                string resultJson = Encoding.UTF8.GetString(args.Result);
                JObject json = JObject.Parse(resultJson);

                ThrowExceptionIfResponseHasErrors(json);

                // A reply without a "products" key makes this line throw, and the failure is
                // reported through the catch.
                List<JToken> productTokens = json["products"].Children().ToList();
                // Each token is turned back into text and deserialized on its own.
                List<ProductData> products = productTokens.Select(jsonProduct => JsonConvert.DeserializeObject<ProductData>(jsonProduct.ToString())).ToList();
                
                var eventArgs = new ProductsDataProviderEventArgs(products, null);
                RaiseProductsDownloadCompleted(eventArgs);
            }
            catch (Exception ex)
            {
                var productsException = new ProductsDataProviderException("Wystąpił błąd podczas wyceniania przesyłki.", ex);
                var eventArgs = new ProductsDataProviderEventArgs(null, productsException);
                RaiseProductsDownloadCompleted(eventArgs);
            }
        }

        private void RaiseProductsDownloadCompleted(ProductsDataProviderEventArgs args)
        {
            // With no subscribers, the result is dropped without notice.
            if (ProductsDownloadCompleted != null)
            {
                ProductsDownloadCompleted(this, args);
            }
        }
    }
}
