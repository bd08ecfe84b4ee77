/// <summary>
/// Carries six strings: an id, a channel id, a user id within that channel, a user name, a token
/// and a product code. The constructor fills all six at once. Each field then has a get and set
/// method pair that reads or replaces it without any checks, so null or empty values pass through
/// unchanged.
/// </summary>
public class YiJieUser {

	private string id;
	private string channelId;
	private string channelUserId;
	private string userName;
	private string token;
	private string productCode;


	public YiJieUser(string id, string channelId, string channelUserId, string userName, string token, string productCode){
		this.id = id;
		this.channelId = channelId;
		this.channelUserId = channelUserId;
		this.userName = userName;
		this.token = token;
		this.productCode = productCode;
	}

	public string getId(){
		return this.id;
	}
	public void setId(string id){
		this.id = id;
	}
	public string getChannelId(){
		return this.channelId;
	}
	public void setChannelId(string channelId){
		this.channelId = channelId;
	}
	public string getChannelUserId(){
		return this.channelUserId;
	}
	public void setChannelUserId(string channelUserId){
		this.channelUserId = channelUserId;
	}
	public string getUserName(){
		return this.userName;
	}
	public void setUserName(string userName){
		this.userName = userName;
	}
	public string getToken(){
		return this.token;
	}
	public void setToken(string token){
		this.token = token;
	}
	public string getProductCode(){
		return this.productCode;
	}
	public void setProductCode(string productCode){
		this.productCode = productCode;
	}
	
}
