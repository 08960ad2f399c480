public class __placeholder {}
