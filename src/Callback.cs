//介面進入後的回呼
public delegate void Callback();
