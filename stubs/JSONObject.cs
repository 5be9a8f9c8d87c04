// Stand-in for the JSON package's JSONObject, which the service callbacks name; nothing here reads one.
public class JSONObject { }
