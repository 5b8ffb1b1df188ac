insert into Province (ProvinceId, ProvinceName) values (1, '河北省'), (2, '广东省');
insert into City (CityId, CityName, ProvinceId) values (1, '石家庄', 1), (2, '唐山', 1), (3, '广州', 2), (null, '深圳', 2);
