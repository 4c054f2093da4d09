using System.ServiceModel;
using System.ServiceModel.Web;
using MobileDataAccess;
using MobileDataAccess.ContainerClass;

// The contract the apps call: every operation is a POST with a JSON body, and answers JSON.
[ServiceContract]
public interface IService
{
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TBL_USER> IsAuthenticated_JSON(Params_IsAuthenticated c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TBL_GARAGE> IsAuthenticated_JSON_Garage(Params_IsAuthenticated c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<ForgetPassword_Startup_Data> Get_ForgetPassword_Startup_Data(ForgetPassword_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Params_Get_ForgetPasswordInfo> Update_ResetPassword(Params_Get_ForgetPasswordInfo c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<RegisterBriretix_Startup_Data> Get_RegisterBriretix_Startup_Data(RegisterBriretix_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Marine_Startup_Data> Get_Marine_Startup_Data(Marine_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TBL_MPLAN> Get_CoverRate_By_Cover_ID(Params_Get_CoverRate_By_Cover_ID i_Params_Get_CoverRate_By_Cover_ID);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<MarineOffer> Edit_MarineOffer(MarineOffer c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<MarineOffer> Edit_MarineOfferSharing(MarineOffer c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Get_FireOffer_Startup_Data> Get_FireOffer_Startup_Data(Marine_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Get_FireOffer_Data_By_ClassID> Get_FireOffer_Data_By_ClassID(Get_FireOffer_Data_By_ClassID t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TLM7OfferData> Edit_FireOffer(TLM7OfferData aTLM7OfferData);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TLM7OfferData> Edit_FireOfferShare(TLM7OfferData c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Get_PAOffer_Startup_Data> Get_PAOffer_Startup_Data(Get_PAOffer_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<OFFER_PAOFFERS> Edit_PAOffer(OFFER_PAOFFERS c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<OFFER_PAOFFERS> Edit_PAOfferSharing(OFFER_PAOFFERS c);
}
