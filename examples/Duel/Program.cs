DuelScene.Build();
