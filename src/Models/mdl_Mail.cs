/*
 * Holds one mail record and converts it to and from a JSONObject under keys matching the field
 * names. Every field is read in its own try block. A NullReferenceException on one key resets only
 * that field, and the rest still load.
 */
using UnityEngine;
using DRADELOR.JSON;
using System;

namespace Models {
	public class mdl_Mail {
		
		/// <summary>
		/// The ids start at -1, but fromJSON falls back to 0, so a failed read and a never-read
		/// field hold different values.
		/// </summary>
		public int mail_from_id = -1;
		public int mail_to_id = -1;
		public string mail_from_name = string.Empty;
		
		public string mail_date = string.Empty;
		public string mail_desk = string.Empty;
		public string mail_text = string.Empty;
		
		public string mail_type = string.Empty;
		
		public mdl_Mail(){}
		
		public mdl_Mail(JSONObject data){
			fromJSON(data);
		}
		
		public void fromJSON(JSONObject data){
			try{
				mail_from_id = data.getInt("mail_from_id");
			}catch(NullReferenceException){
				mail_from_id = 0;
			}
			
			try{
				mail_to_id = data.getInt("mail_to_id");
			}catch(NullReferenceException){
				mail_to_id = 0;
			}
			
			try{
				mail_from_name = data.getString("mail_from_name");
			}catch(NullReferenceException){
				mail_from_name = string.Empty;
			}
			
			try{
				mail_date = data.getString("mail_date");
			}catch(NullReferenceException){
				mail_date = string.Empty;
			}
			
			try{
				mail_desk = data.getString("mail_desk");
			}catch(NullReferenceException){
				mail_desk = string.Empty;
			}
			
			try{
				mail_text = data.getString("mail_text");
			}catch(NullReferenceException){
				mail_text = string.Empty;
			}
			
			try{
				mail_type = data.getString("mail_type");
			}catch(NullReferenceException){
				mail_type = string.Empty;
			}
		}
		
		/// <summary>
		/// Writes all seven keys whatever their values, including the -1 or empty defaults of an
		/// instance never filled from JSON.
		/// </summary>
		public JSONObject toJSON(){
			JSONObject result = new JSONObject();
			result.addValue("mail_from_id", new JSONValue(mail_from_id));
			result.addValue("mail_to_id", new JSONValue(mail_to_id));
			result.addValue("mail_from_name", new JSONValue(mail_from_name));
			result.addValue("mail_date", new JSONValue(mail_date));
			result.addValue("mail_desk", new JSONValue(mail_desk));
			result.addValue("mail_text", new JSONValue(mail_text));
			result.addValue("mail_type", new JSONValue(mail_type));
			return result;
		}		
	}
}
