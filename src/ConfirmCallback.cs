// The confirm callback (true when the user confirms, false when they decline) is one type with ConfirmationVO.ConfirmCallback.
global using ConfirmCallback = ConfirmationVO.ConfirmCallback;
