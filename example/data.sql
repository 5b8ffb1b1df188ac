insert into Province (ProvinceId, ProvinceName) values (1, '北京市'), (2, '河北省'), (3, '广东省');
insert into City (CityId, CityName, ProvinceId) values (1, '北京', 1), (2, '石家庄', 2), (3, '唐山', 2), (4, '保定', 2), (5, '广州', 3), (6, '深圳', 3);
